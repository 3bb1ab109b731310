// Stand-in for Xamarin.Essentials.FileSystem: folders under the app's data folder.
using System.IO;

namespace Xamarin.Essentials
{
    public static class FileSystem
    {
        public static string CacheDirectory
        {
            get
            {
                string cache = Path.Combine(AppData.Folder, "cache");
                Directory.CreateDirectory(cache);
                return cache;
            }
        }
    }
}
