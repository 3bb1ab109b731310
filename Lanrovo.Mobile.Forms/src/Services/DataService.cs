using System;
using System.Collections.Generic;
using Lanrovo.Mobile.Common.Interfaces;
using Lanrovo.Mobile.Forms.Models.Geofencing;
using Newtonsoft.Json;

namespace Lanrovo.Mobile.Forms.Services
{
    /// <summary>
    /// The app's key-value cache: each key is one JSON file in cache/ holding the value and the
    /// time it expires. An expired or unreadable entry reads as absent.
    /// </summary>
    public class DataService : IDataService
    {
        private const string CacheDir = "cache";
        private readonly IFileHandler _fileHandler;

        public DataService(IFileHandler fileHandler)
        {
            _fileHandler = fileHandler;
            _fileHandler.DirectoryExists(CacheDir, createIfNotExists: true);
        }

        private class Entry<T>
        {
            public DateTime Expiration { get; set; }
            public T Data { get; set; }
        }

        private static string Filename(string key) => key + ".json";

        public void ClearCache(string key) => _fileHandler.DeleteFile(CacheDir, Filename(key));

        public T GetCache<T>(string key)
        {
            try
            {
                if (!_fileHandler.FileExists(CacheDir, Filename(key)))
                    return default;

                var entry = JsonConvert.DeserializeObject<Entry<T>>(_fileHandler.ReadAllText(CacheDir, Filename(key)));
                if (entry.Expiration > DateTime.UtcNow)
                    return entry.Data;
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
            ClearCache(key);
            return default;
        }

        public bool Contains(string key) => GetCache<object>(key) != null;

        public void SaveCache<T>(string key, T data, TimeSpan expiration)
        {
            var entry = new Entry<T> { Expiration = DateTime.UtcNow + expiration, Data = data };
            _fileHandler.WriteAllText(CacheDir, Filename(key), JsonConvert.SerializeObject(entry));
        }

        public void SaveBulletinTrackingData(string key, Dictionary<int, BulletinTracking> trackingDictionary, TimeSpan ts) => SaveCache(key, trackingDictionary, ts);

        public void SaveHotMovieTrackingData(string key, HotMovieTracking hotMovieItem, TimeSpan ts) => SaveCache(key, hotMovieItem, ts);

        public void SaveGeofenceTheaterEvent(string key, TheaterGeofenceEvent theaterGeofenceEvent, TimeSpan expiration) => SaveCache(key, theaterGeofenceEvent, expiration);

        public void SaveToCollection<T>(string key, T data, TimeSpan expiration)
        {
            var collection = GetCache<List<T>>(key) ?? new List<T>();
            collection.Add(data);
            SaveCache(key, collection, expiration);
        }

        public int RemoveFromCollection<T>(string key, Predicate<T> match, TimeSpan expiration)
        {
            var collection = GetCache<List<T>>(key) ?? new List<T>();
            var removed = collection.RemoveAll(match);
            SaveCache(key, collection, expiration);
            return removed;
        }
    }
}
