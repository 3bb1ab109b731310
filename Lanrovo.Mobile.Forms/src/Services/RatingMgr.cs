/*
 * Tracks launches, purchases and redemptions, and decides when to ask the user to rate the app;
 * the counters are persisted as JSON through an IFileHandler. Init must run first: it restores the
 * saved counters and sets the two version strings that AppLaunched compares. PurchaseComplete and
 * RedemptionComplete increment their counter and, once the launch, activity and 90-day spacing
 * thresholds all hold, call RateApp. RateApp stamps today's date, saves, waits briefly and then
 * hands off to the subclass's DoAppRating. Every change to the counters is written out through
 * SaveSate, and save or restore errors are logged rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Lanrovo.Mobile.Common.Interfaces;
using Newtonsoft.Json;

namespace Lanrovo.Mobile.Forms.Services
{
    public abstract class RatingMgr : IRatingMgr
    {
        #region "data model"

        /// <summary>
        /// Serialized whole by Json.NET, whose JSON keys follow these property names; a key that is
        /// missing on restore leaves that property at its default.
        /// </summary>
        public class RatingMgrData
        {
            public string LastLaunchedAppVersion { get; set; }
            public int Launches { get; set; }
            public int Purchases { get; set; }
            public int Redemptions { get; set; }
            public DateTime? LastRatingPrompt { get; set; }
        }

        #endregion

        #region "constants"

        const string DataDir = "data";
        const string RatingDataFilename = "ratingdata.json";

        /// <summary>
        /// A prompt needs at least 2 launches of the current version plus either 2 purchases or 1
        /// redemption, and no earlier prompt within 90 days.
        /// </summary>
        const int MinLaunches = 2;
        const int MinPurchases = 2;
        const int MinRedemptions = 1;
        const int DaysToWaitBetweenRatings = 90;
        const int DelaySecondsForRating = 2; // gives UI some time to draw before showing 

        #endregion

        #region "private members"

        IMobileAnalytics _analytics;
        IFileHandler _fileHandler;
        RatingMgrData _data = new RatingMgrData();

        #endregion

        #region "public properties"

        public string AppVersion { get; protected set; }
        public string LatestAppVersion { get; protected set; }
        public string LastLaunchAppVersion => _data.LastLaunchedAppVersion;
        public int Launches => _data.Launches;
        public int Purchases => _data.Purchases;
        public int Redemptions => _data.Redemptions;
        public DateTime? LastRatingPrompt => _data.LastRatingPrompt;
        /// <summary>
        /// Last prompt plus 90 days; without any earlier prompt this yields default(DateTime)
        /// rather than null.
        /// </summary>
        public DateTime? NextPossbileRatingPrompt => LastRatingPrompt?.AddDays(DaysToWaitBetweenRatings) ?? default(DateTime);
        public bool MinPurchasesReached
        {
            get
            {
                return (_data == null || 
                        _data.Purchases < MinPurchases) ? false : true;
            }
        }
        public bool MinRedemptionsReached
        {
            get
            {
                return (_data == null || 
                        _data.Redemptions < MinRedemptions) ? false : true;
            }
        }
        public bool MinLaunchesReached
        {
            get
            {
                return GetMinLaunchesReached();
            }
        }

        protected virtual bool GetMinLaunchesReached()
        {
            // Besides the launch count, both version strings must be non-blank, so before Init
            // sets them this is always false.
            return (_data == null || 
                    _data.Launches < MinLaunches ||
                    string.IsNullOrWhiteSpace(AppVersion) ||
                    string.IsNullOrWhiteSpace(LatestAppVersion)) ? false : true;
        }
        public bool MinDurationReached
        {
            get
            {
                return GetMinDurationReached();
            }
        }
        protected virtual bool GetMinDurationReached()
        {
            if (_data == null)
            {
                return false;
            }
            else if(_data.LastRatingPrompt == null)
            {
                return true;
            }
            else
            {
                // For example, a prompt stamped on day D allows the next one from day D+90 onward,
                // compared against today's date without its time part.
                return _data.LastRatingPrompt.Value.AddDays(DaysToWaitBetweenRatings) <= DateTime.Now.Date;
            }
        }
        public bool RunningLatestVersion 
        { 
            get 
            { 
                return false;
            } 
        }

        #endregion

        #region "construction"

        public RatingMgr(IMobileAnalytics analytics, IFileHandler fileHandler)
        {
            _analytics = analytics;
            _fileHandler = fileHandler;
        }

        public void Init(string appVersion, string latestAppVersion)
        {
            // Restoring first replaces _data; the version strings are assigned afterwards and are
            // not part of the saved data.
            RestoreState();

            AppVersion = appVersion;
            LatestAppVersion = latestAppVersion;
        }

        public void ResetData()
        {
            // The emptied counters are saved immediately, overwriting the stored file.
            _data = new RatingMgrData();
            SaveSate();
        }

        #endregion

        #region "public methods / functions"

        public virtual void AppLaunched()
        {
            // Uses AppVersion, so Init must have run; when this comparison yields null nothing is
            // counted or saved.
            var currCompare = AppVersion.CompareAsVersion(LatestAppVersion);

            if (currCompare != null)
            {
                // not beta build, run "normally"
                if (currCompare >= 0)
                { 
                    var currLastCompare = AppVersion.CompareAsVersion(_data.LastLaunchedAppVersion);

                    // Relaunching the version launched last (or getting a null comparison with it)
                    // increments the count; any other version restarts it at 1. For example,
                    // Launches 3 with an unchanged version becomes 4, while a newly installed
                    // version resets it to 1.
                    if(currLastCompare == null || currLastCompare == 0)
                    {
                        // same build, last launched, increment
                        _data.Launches++;
                    }
                    else
                    {
                        // if new version or what ever, start over
                        _data.Launches = 1;
                    }
                }
                else
                {
                    // beta build, don't count launches
                    _data.Launches = 0;
                }

                _data.LastLaunchedAppVersion = AppVersion;

                SaveSate();
            }
        }

        public async Task PurchaseComplete()
        {
            _data.Purchases++;

            // Both branches save: RateApp saves after stamping the prompt date, and the else
            // branch saves the incremented count.
            if(MinPurchasesReached && MinLaunchesReached && MinDurationReached)
            {
                await RateApp("Purchase Complete");
            }
            else
            {
                SaveSate();
            }
        }

        public async Task RedemptionComplete()
        {
            _data.Redemptions++;

            if(MinRedemptionsReached && MinLaunchesReached && MinDurationReached)
            {
                await RateApp("Redemption Complete");
            }
            else
            {
                SaveSate();
            }
        }

        public async Task RateApp(string triggerName)
        {
            // Stamping the date before the delay makes MinDurationReached false straight away, so
            // further triggers within 90 days do not prompt again.
            _data.LastRatingPrompt = DateTime.Now.Date;
            SaveSate();

            await Task.Delay(DelaySecondsForRating * 1000); // give UI some time to draw

            DoAppRating(triggerName);
        }

        /// <summary>
        /// Implemented by subclasses to show the actual prompt; the protected Signal methods let
        /// them report requests and their outcomes.
        /// </summary>
        public abstract void DoAppRating(string triggerName = null);

        protected void SignalRatingRequested(string triggerName)
        {
            // Each of the three signals sends one "Rating" event whose single property is keyed by
            // the outcome and carries the trigger name as its value.
            var properties = new Dictionary<string, string>();
            properties.Add("Rating Requested", triggerName);
            _analytics.MeasureEvent("Rating", properties, false);
        }

        protected void SignalRatingRequestAccepted(string triggerName)
        {
            var properties = new Dictionary<string, string>();
            properties.Add("Rating Request Accepted", triggerName);
            _analytics.MeasureEvent("Rating", properties, false);
        }

        protected void SignalRatingRequestDeclined(string triggerName)
        {
            var properties = new Dictionary<string, string>();
            properties.Add("Rating Request Declined", triggerName);
            _analytics.MeasureEvent("Rating", properties, false);
        }

        #endregion

        #region "internal methods"

        /// <summary>
        /// A failed save is wrapped in RatingMgrException and logged, so the in-memory counters
        /// stay as they are and the caller continues.
        /// </summary>
        protected virtual void SaveSate()
        {
            try
            {
                var content = JsonConvert.SerializeObject(_data);
                _fileHandler.WriteAllText(DataDir, RatingDataFilename, content);
            }
            catch (Exception ex)
            {
                // log exception, but don't crash here
                var exc = new RatingMgrException("Error saving RatingMgr data.", ex);
                MobileApp.Instance.LogException(exc);
            }
        }

        protected virtual void RestoreState()
        {
            try
            {
                if (_fileHandler.FileExists(DataDir, RatingDataFilename))
                {
                    var content = _fileHandler.ReadAllText(DataDir, RatingDataFilename);

                    // A missing or blank file leaves the current _data untouched.
                    if (!string.IsNullOrWhiteSpace(content))
                    {
                        _data = JsonConvert.DeserializeObject<RatingMgrData>(content);
                    }
                }
            }
            catch (Exception ex)
            {
                // log exception, but don't crash here
                var exc = new RatingMgrException("Error restoring RatingMgr data.", ex);
                MobileApp.Instance.LogException(exc);
            }

            // Deserializing JSON null yields null, so this fallback keeps the counter properties
            // from dereferencing a null _data.
            if (_data == null)
            {
                _data = new RatingMgrData();
            }
        }

        #endregion
    }

    /// <summary>
    /// Wraps save and restore failures so the logged error names the rating data while keeping the
    /// underlying exception as its inner exception.
    /// </summary>
    public class RatingMgrException : Exception
    {
        public RatingMgrException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
