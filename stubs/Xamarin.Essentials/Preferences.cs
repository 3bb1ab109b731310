// Stand-in for Xamarin.Essentials.Preferences: values kept in preferences.json in the app's data folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

namespace Xamarin.Essentials
{
    public static class Preferences
    {
        const string FileName = "preferences.json";

        public static bool ContainsKey(string key) => AppData.Update(FileName, v => v.ContainsKey(key), false);

        public static void Remove(string key) => AppData.Update(FileName, v => v.Remove(key), true);

        public static string Get(string key, string defaultValue) =>
            Read(key, defaultValue, e => e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue);

        public static bool Get(string key, bool defaultValue) =>
            Read(key, defaultValue, e => e.ValueKind == JsonValueKind.True || e.ValueKind == JsonValueKind.False ? e.GetBoolean() : defaultValue);

        public static int Get(string key, int defaultValue) =>
            Read(key, defaultValue, e => e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out int i) ? i : defaultValue);

        public static double Get(string key, double defaultValue) =>
            Read(key, defaultValue, e => e.ValueKind == JsonValueKind.Number ? e.GetDouble() : defaultValue);

        // DateTime is kept as round-trip text ("o"), so its Kind survives.
        public static DateTime Get(string key, DateTime defaultValue) =>
            Read(key, defaultValue, e => e.ValueKind == JsonValueKind.String
                && DateTime.TryParse(e.GetString(), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out DateTime d) ? d : defaultValue);

        // As on the phone, setting a null string removes the key.
        public static void Set(string key, string value)
        {
            if (value == null)
                Remove(key);
            else
                Write(key, value);
        }

        public static void Set(string key, bool value) => Write(key, value);

        public static void Set(string key, int value) => Write(key, value);

        public static void Set(string key, double value) => Write(key, value);

        public static void Set(string key, DateTime value) => Write(key, value.ToString("o", CultureInfo.InvariantCulture));

        static T Read<T>(string key, T defaultValue, Func<JsonElement, T> convert) =>
            AppData.Update(FileName, v => v.TryGetValue(key, out JsonElement e) ? convert(e) : defaultValue, false);

        static void Write<T>(string key, T value) =>
            AppData.Update(FileName, v => v[key] = JsonSerializer.SerializeToElement(value, AppData.Json), true);
    }
}
