// Stand-in for Xamarin.Essentials.SecureStorage: strings kept in securestorage.json in the app's data folder (not encrypted).
using System.Text.Json;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class SecureStorage
    {
        const string FileName = "securestorage.json";

        public static Task<string> GetAsync(string key) =>
            Task.FromResult(AppData.Update(FileName, v => v.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.String ? e.GetString() : null, false));

        public static Task SetAsync(string key, string value)
        {
            AppData.Update(FileName, v => v[key] = JsonSerializer.SerializeToElement(value, AppData.Json), true);
            return Task.CompletedTask;
        }

        public static bool Remove(string key) => AppData.Update(FileName, v => v.Remove(key), true);

        public static void RemoveAll() => AppData.Delete(FileName);
    }
}
