/*
 * Caches service responses as JSON files in a "serviceCache" directory through an IFileHandler,
 * which also maps each request URL to a file name. Instance stays null until Initialize runs.
 * Loading treats an expired entry, an entry older than the last account change (when asked), or an
 * unreadable file as a miss and deletes it. Saving writes the raw response text and retries on IO
 * errors. Cleanup removes either every file or only expired and unreadable ones. Enabled gates
 * load, save and discard, but not Cleanup.
 */
using Lanrovo.Mobile.Common.Interfaces;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;

namespace Lanrovo.Web.Umbraco.Mobile.ApiClients
{
    public class ServiceClientCache
    {
        /// <summary>
        /// Null until Initialize; calling Initialize again replaces the instance.
        /// </summary>
        public static ServiceClientCache Instance { get; private set; }

        public bool Enabled { get; set; }

        /// <summary>
        /// When a load asks for the comparison, any file created before this time is treated as
        /// stale.
        /// </summary>
        public DateTime AccountLastChangedUtc { get; set; }

        public static void Initialize(IFileHandler fileHandler)
        {
            Instance = new ServiceClientCache(fileHandler);
        }

        private ServiceClientCache(IFileHandler fileHandler)
        {
            _fileHandler = fileHandler;
            // The directory check runs once, at construction, before any read or write.
            _fileHandler.DirectoryExists(CacheDir, true);

            // UTC handling converts deserialized dates to UTC, so CacheExpiration can be compared
            // with DateTime.UtcNow.
            jsonSettings = new JsonSerializerSettings { DateTimeZoneHandling = DateTimeZoneHandling.Utc };
            Enabled = true;
        }

        public BaseResponse<T> LoadResponseFromCache<T>(string requestUrl, bool compareAccountLastChanged)
        {
            if (!Enabled || _fileHandler == null)
                return null;

            var filename = _fileHandler.UrlToFilename(requestUrl, CacheFileExtension);
            if (!_fileHandler.FileExists(CacheDir, filename))
                return null;

            try
            {
                var response = JsonConvert.DeserializeObject<BaseResponse<T>>(_fileHandler.ReadAllText(CacheDir, filename), jsonSettings);
                // For example, an expiration of 10:00 UTC read at 10:05 is discarded; so is a file
                // created at 09:00 if the account changed at 09:30.
                if (response.CacheExpiration <= DateTime.UtcNow || (compareAccountLastChanged && (_fileHandler.GetFileCreationDateTime(CacheDir, filename) < AccountLastChangedUtc)))
                {
                    DiscardCachedResponse(requestUrl);
                    return null;
                }

                return response;
            }
            catch
            {
                // Any read or parse failure deletes the file and reports a miss, so a corrupt
                // entry behaves like an absent one.
                DiscardCachedResponse(requestUrl);
                return null;
            }
        }

        public Task<BaseResponse<T>> LoadResponseFromCacheAsync<T>(string requestUrl, bool compareAccountLastChanged)
        {
            // Runs the blocking load on the thread pool.
            return Task.Run(() => LoadResponseFromCache<T>(requestUrl, compareAccountLastChanged));
        }

        /// <summary>
        /// The response text is stored unchanged, so it must be the JSON of a BaseResponse for a
        /// later load to parse it.
        /// </summary>
        public void SaveResponseToCache(string response, string requestUrl)
        {
            if (!Enabled || _fileHandler == null)
                return;

            try
            {
                var retryCntr = 0;
                // Only IOException triggers a retry, up to five attempts; any other exception
                // lands in the outer empty catch and nothing is saved.
                while (retryCntr < MaxIORetryCount)
                    try
                    {
                        _fileHandler.WriteAllText(CacheDir, _fileHandler.UrlToFilename(requestUrl, CacheFileExtension), response);
                        break;
                    }
                    catch (System.IO.IOException)
                    {
                        retryCntr++;
                        // Wait blocks the calling thread for 100 ms between attempts, so five
                        // failures cost about 500 ms.
                        Task.Delay(IORetryDelayMilliSeconds).Wait();
                    }
            }
            catch
            {
            }
        }

        public void DiscardCachedResponse(string requestUrl)
        {
            if (!Enabled  || _fileHandler == null)
                return;

            _fileHandler.DeleteFile(CacheDir, _fileHandler.UrlToFilename(requestUrl, CacheFileExtension));
        }

        /// <summary>
        /// Runs even when Enabled is false.
        /// </summary>
        public void Cleanup(bool deleteAll = false)
        {
            if (_fileHandler == null)
                return;

            try
            {
                foreach (var filename in _fileHandler.GetFileNames(CacheDir, "*.*"))
                {
                    try
                    {
                        if (deleteAll)
                            _fileHandler.DeleteFile(CacheDir, filename);
                        else
                        {
                            var response = _fileHandler.ReadAllText(CacheDir, filename);
                            try
                            {
                                // Default serializer settings are used here, and an entry whose
                                // expiration equals the current time is kept, although a load
                                // would treat it as expired.
                                if (JsonConvert.DeserializeObject<BaseResponse<object>>(response).CacheExpiration < DateTime.UtcNow)
                                    _fileHandler.DeleteFile(CacheDir, filename);
                            }
                            catch
                            {
                                // A file that cannot be parsed is deleted as well.
                                _fileHandler.DeleteFile(CacheDir, filename);
                            }
                        }
                    }
                    catch { }
                }
            }
            catch { }
        }


        /// <summary>
        /// Runs the blocking cleanup on the thread pool.
        /// </summary>
        public Task CleanupAsync(bool deleteAll = false)
        {
            return Task.Run(() => Cleanup(deleteAll));
        }


        private readonly IFileHandler _fileHandler;
        private readonly JsonSerializerSettings jsonSettings;

        private const string CacheDir = "serviceCache";
        private const string CacheFileExtension = "json";

        private const int MaxIORetryCount = 5;
        private const int IORetryDelayMilliSeconds = 100;
    }
}
