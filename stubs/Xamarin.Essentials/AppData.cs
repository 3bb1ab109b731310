// Stand-in for the phone's app sandbox (Xamarin.Essentials' storage): the app's data folder and its JSON stores.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace Xamarin.Essentials
{
    static class AppData
    {
        static readonly object Gate = new object();

        // Readable files: '+', '<' and the like are written as they are.
        public static readonly JsonSerializerOptions Json = new JsonSerializerOptions { WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        // ~/.local/share/Lanrovo on Linux; created on every use so a test may delete it at any time.
        public static string Folder
        {
            get
            {
                string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Lanrovo");
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        // Reads the whole file fresh, changes it, and writes it back, so other processes see each change.
        public static T Update<T>(string fileName, Func<Dictionary<string, JsonElement>, T> change, bool save)
        {
            lock (Gate)
            {
                string path = Path.Combine(Folder, fileName);
                var values = Load(path);
                T result = change(values);
                if (save)
                {
                    string temp = path + "." + Environment.ProcessId + ".tmp";
                    File.WriteAllText(temp, JsonSerializer.Serialize(values, Json));
                    File.Move(temp, path, true);
                }
                return result;
            }
        }

        public static void Delete(string fileName)
        {
            lock (Gate)
                File.Delete(Path.Combine(Folder, fileName));
        }

        static Dictionary<string, JsonElement> Load(string path)
        {
            try
            {
                if (File.Exists(path))
                    return JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path)) ?? new Dictionary<string, JsonElement>();
            }
            catch (JsonException)
            {
                // A damaged file counts as empty, like cleared app data.
            }
            catch (IOException)
            {
            }
            return new Dictionary<string, JsonElement>();
        }
    }
}
