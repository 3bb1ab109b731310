using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Lanrovo.Mobile.Forms.Models.Geofencing;

namespace Lanrovo.Mobile.Forms.Services {
    /// <summary>
    /// String-keyed cache. Every save takes a TimeSpan, so each entry carries its own lifetime.
    /// </summary>
    public interface IDataService {
        void ClearCache(string key);
        T GetCache<T>(string key);
        /// <summary>
        /// Presence check only. It neither reads nor returns the value.
        /// </summary>
        bool Contains(string key);
        void SaveBulletinTrackingData(string key, Dictionary<int, BulletinTracking> trackingDictionary, TimeSpan ts);
        void SaveHotMovieTrackingData(string key, HotMovieTracking hotMovieItem, TimeSpan ts);
        void SaveGeofenceTheaterEvent(string key, TheaterGeofenceEvent theaterGeofenceEvent, TimeSpan expiration);
        /// <summary>
        /// SaveCache writes the value as a whole. SaveToCollection below appends to an existing
        /// collection under the same key instead.
        /// </summary>
        void SaveCache<T>(string key, T data, TimeSpan expiration);

        /// <summary>
        /// Provided a cache key for an IEnumerable<T> and data of the same type, the current cached collection (if any) will be
        /// appended with the supplied data
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key"></param>
        /// <param name="data"></param>
        /// <param name="expiration"></param>
        void SaveToCollection<T>(string key, T data, TimeSpan expiration);

        /// <summary>
        /// Sets new collection removing matching items.
        /// &lt;br /&gt;Returns number of items removed.
        /// </summary>
        /// <typeparam name="T">Cache collection array type.</typeparam>
        /// <param name="key">Cache collection key.</param>
        /// <param name="match">Inspection predicate.</param>
        /// <param name="expiration">Cache time.</param>
        /// <returns>Number of items removed.</returns>
        int RemoveFromCollection<T>(string key, Predicate<T> match, TimeSpan expiration);
    }
}
