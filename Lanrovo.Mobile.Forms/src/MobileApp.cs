/*
 * Holds the app-wide state of the mobile client in a single instance created by Initialize. That
 * state covers the chosen server environment, the selected theater and date, the device id, GPS
 * and fallback locations, remote settings and engagement tracking records. Small pieces of state
 * are saved as text or JSON files in a data folder through IFileHandler and read back by the
 * constructor, while tracking records go through the data service cache. The constructor also sets
 * static callbacks on HttpServiceClient, so service clients can check the app version, add app
 * headers, leave breadcrumbs, time requests and ask whether they may cache. Device registration
 * and location updates go to the mobile service only when settings allow it, and most failures are
 * logged and swallowed rather than thrown.
 */
#nullable enable
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using Lanrovo.Framework.Enums.Mobile;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Lanrovo.Mobile.Common;
using Lanrovo.Mobile.Common.Interfaces;
using Lanrovo.Mobile.Forms.Enums;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.Services.Iterable;
using Lanrovo.Mobile.Forms.Services;
using Autofac;
using Lanrovo.Framework.Enums;

namespace Lanrovo.Mobile.Forms {
    public class MobileApp {
        #region Constants

        /// <summary>
        /// Folder names passed to IFileHandler; the constructor creates all three before any file
        /// is read or written.
        /// </summary>
        private const string DataDir = "data";
        private const string LogDir = "logs";
        private const string TraceDir = "traces";

        /// <summary>
        /// File names inside DataDir, one per saved value; most loaders delete a file that fails to
        /// load, so later starts don't fail on it again.
        /// </summary>
        private const string SelectedTheaterFilename = "selectedtheater.json";
        private const string DeviceIdFilename = "deviceid.txt";
        private const string SavedLocationFilename = "savedlocation.json";
        private const string ConfigSettingsFilename = "savedsettings.json";
        private const string AppEnvironmentFilename = "appenvironment.json";
        private const string OmniSearchFilename = "omnisearch.json";

        private const string LogFileExtension = ".log";

        public const string PrintTypeXD = "Lanrovo XD";
        public const string PrintTypeRealD3D = "RealD 3D";
        public const string PrintTypeAuroSound = "Auro Sound";
        public const string PrintTypeDBOX = "D-BOX";
        public const string PrintTypeDBOXSomeSeats = "D-BOX Some Seats";
        public const string PrintTypeImmersiveCinema = "Immersive Cinema";
        public const string PrintTypeIMAX2D = "IMAX 2D";
        public const string PrintTypeIMAX3D = "IMAX 3D";
        public const string PrintTypeUltra3D = "Ultra 3D";
        public const string PrintTypeDolbyAtmos = "Dolby Atmos";
        public const string PrintTypCampLanrovo = "Camp Lanrovo";
        public const string PrintTypeLuxuryLoungers = "Luxury Lounger";
        public const string PrintTypeDigitalCinema = "Digital Cinema";
        public const string PrintType35mmFilm = "35mm Film";
        public const string PrintTypeVirtualReality = "Virtual Reality";
        public const string PrintTypeIMAX = "IMAX";
        public const string PrintTypeGlobalFilm = "Global Film";
        public const string PrintTypeOpenCaption = "Open Caption";
        public const string PrintTypeClosedCaption = "Closed Caption";
        public const string PrintTypeScreenX = "ScreenX";
        #endregion Constants

        #region Properties/Fields

        /// <summary>
        /// Counts toward HasSearchedLocation: a non-empty zip code alone makes that true even with
        /// no coordinates.
        /// </summary>
        public string? LastSearchedZipCode { get; set; }

        private AppEnvironment? _appEnvironment;
        public AppEnvironment? AppEnvironment {
            get { return this._appEnvironment; }

            // Switching to an environment with a different base service URL first logs the
            // customer out silently and drops the selected theater, so no session or theater from
            // the old server carries over. The first assignment, with no prior environment, skips
            // this, as does a same-URL assignment. Every assignment is then written to disk by
            // name.
            set {
                if (value != null && this._appEnvironment != null && value.BaseServiceUrl != this._appEnvironment.BaseServiceUrl) {
                    Account.Instance.Logout(silent: true);
                    this.DiscardSelectedTheater();
                }
                this._appEnvironment = value;
                this.SaveAppEnvironment();
            }
        }
        public string? BaseServiceUrl
        {
            get
            {
                // With no environment this returns an empty string rather than null, which lets
                // AllAppBaseUrls call Replace before an environment is loaded.
                if (this._appEnvironment == null)
                    return string.Empty;

                return this._appEnvironment.BaseServiceUrl;
            }
        }

        public string? BaseWebUrl
        {
            get
            {
                if (this._appEnvironment == null)
                    return string.Empty;

                return this._appEnvironment.BaseWebUrl;
            }
        }

        public List<string?> AllAppBaseUrls
        {
            get 
            {
                return new List<string?>
                {
                    BaseServiceUrl,
                    BaseServiceUrl!.Replace("http://", "https://"),
                    BaseWebUrl,
                    BaseWebUrl!.Replace("http://", "https://")
                };
            }
        }

        public Platform Platform {
            get {
                return this.AppInfo.Platform;
            }
        }

        public Lanrovo.Mobile.Common.Interfaces.IAppInfo AppInfo { get; private set; }

        /// <summary>
        /// iOS reads the iOS setting; every other platform, not only Android, gets the Droid value.
        /// </summary>
        public string LatestAppVersion
        {
            get
            {
                if (this.Platform == Platform.iOS)
                    return this.Settings.LatestIosAppVersion;
                else
                    return this.Settings.LatestDroidAppVersion;
            }
        }

        /// <summary>
        /// Built in the constructor, then updated from the saved settings file and later by
        /// RefreshSettings.
        /// </summary>
        public MobileSettings Settings { get; }
        public Dictionary<MobileGenericMessageKey, Lanrovo.Web.Umbraco.Mobile.ApiModels.Message>? GenericMessages { get; protected set; }

        public event SelectedTheaterChangedHandler? SelectedTheaterChanged;
        public event SelectedDateChangedHandler? SelectedDateChanged;

        private Services.IDataService? _dataService;
        /// <summary>
        /// Resolved lazily from the app's Autofac container on first use and kept. The container
        /// must therefore exist before anything touches DataService, including the constructor's
        /// bulletin loading.
        /// </summary>
        public Services.IDataService DataService
        {
            get
            {
                return this._dataService ??= App.Current.Container.Resolve<Services.IDataService>();
            }
        }

        /// <summary>
        /// Must run before Instance is used; calling it again builds a new instance and points the
        /// HttpServiceClient callbacks at it.
        /// </summary>
        public static void Initialize(Lanrovo.Mobile.Common.Interfaces.IFileHandler fileHandler, ITalvabexTracer tracer, Lanrovo.Mobile.Common.Interfaces.IAppInfo appInfo, IMobileAnalytics mobileAnalytics, Services.Iterable.IIterable iterable, IPushNotificationHelper pushNotificationHelper, IFirebasePerformance firebasePerformance) {
            MobileApp.Instance = new MobileApp(fileHandler, tracer, appInfo, mobileAnalytics, iterable, pushNotificationHelper, firebasePerformance);
        }

        public static MobileApp Instance { get; private set; }

        /// <summary>
        /// Both go through the fallback order in GetLatitude and GetLongitude.
        /// </summary>
        public float? Latitude { get { return this.GetLatitude(); } }
        public float? Longitude { get { return this.GetLongitude(); } }

        public bool HasLocation { get { return this.GetHasLocation(); } }
        public bool HasSearchedLocation { get { return this.GetHadSearchLocation(); } }
        public LastSearchMode LastSearchedMode { get; set; }
        /// <summary>
        /// Starts as Offline, and the constructor switches it to Online after loading saved state.
        /// </summary>
        public MobileAppMode Mode { get; set; } = MobileAppMode.Offline;

        /// <summary>
        /// Null until SetGpsLocation receives a fix; ClearGpsLocation sets both back to null.
        /// </summary>
        public float? GpsLatitude { get; private set; } = null;

        public float? GpsLongitude { get; private set; } = null;

        public bool HasGpsLocation { get { return this.GetHasGpsLocation(); } }

        public BasicTheater SelectedTheater {
            get { return this._selectedTheater!; }

            // Assigning a theater with the same Id as the current one does nothing: there is no
            // save and no SelectedTheaterChanged event. Call SetSelectedTheater directly to select
            // without the event.
            set {
                if (this._selectedTheater?.Id != value.Id) {
                    this.SetSelectedTheater(value);
                }
            }
        }

        /// <summary>
        /// False when no theater is selected.
        /// </summary>
        public bool SelectedTheaterConcessionsEnabled
        {
            get
            {
                return this.SelectedTheater != null && this.SelectedTheater.IsConcessionsEnabled;
            }
        }

        /// <summary>
        /// Stored as a date only; see SetSelectedDate for when the change event fires.
        /// </summary>
        public DateTime SelectedDate
        {
            get { return this._selectedDate; }
            set
            {
                this.SetSelectedDate(value);
            }
        }

        /// <summary>
        /// Reading may create and save a new id on first use; writing overwrites the saved file.
        /// </summary>
        public string DeviceId
        {
            get { return this.GetDeviceId(); }
            set { this.SetDeviceId(value); }
        }

        #endregion Properties/Fields

        #region Construction/Initialization
        /// <summary>
        /// Coordinates by source: the _selection pair follows the selected theater, and the _saved
        /// pair is the GPS fix read back from savedlocation.json. GetLatitude and GetLongitude
        /// choose among these and the live GPS fix.
        /// </summary>
        private DateTime _selectedDate = DateTime.Today;
        private float? _selectionLat = null;
        private float? _selectionLon = null;
        private float? _savedLat = null;
        private float? _savedLon = null;
        private BasicTheater? _selectedTheater = null;
        private string? _deviceId = null;
        /// <summary>
        /// Keyed by bulletin id; loaded from the cache at startup and written back whole on each
        /// update.
        /// </summary>
        private Dictionary<int, BulletinTracking> _bulletinTrackingDictionary;
        private HotMovieTracking _hotMovieTracking;
        private CalendarEventTracking _calendarEventTracking;
        private readonly IFileHandler _fileHandler;
        private readonly ITalvabexTracer _tracer;
        private readonly IIterable? _iterable;
        private readonly IPushNotificationHelper? _pushNotificationHelper;
        private const string BulletinTrackingKey = "bulletintracking";

        /// <summary>
        /// Order matters here. Folders are created before any load, HttpServiceClient callbacks are
        /// set before any request, and the environment is loaded before the other files, so
        /// LogException can already tell release mode while they load.
        /// </summary>
        private MobileApp(IFileHandler fileHandler, Lanrovo.Mobile.Common.ITalvabexTracer tracer, Lanrovo.Mobile.Common.Interfaces.IAppInfo appInfo, IMobileAnalytics mobileAnalytics, IIterable iterable, IPushNotificationHelper pushNotificationHelper, IFirebasePerformance firebasePerformance) {
            this._tracer = tracer;
            this._fileHandler = fileHandler;
            this._fileHandler.DirectoryExists(DataDir, createIfNotExists: true);
            this._fileHandler.DirectoryExists(LogDir, createIfNotExists: true);
            this._fileHandler.DirectoryExists(TraceDir, createIfNotExists: true);
            this._iterable = iterable;
            this._pushNotificationHelper = pushNotificationHelper;
            this.Settings = new MobileSettings(tracer);

            _bulletinTrackingDictionary = new Dictionary<int, BulletinTracking>();
            _hotMovieTracking = new HotMovieTracking();
            _calendarEventTracking = new CalendarEventTracking();

            this.AppInfo = appInfo;
            this.MobileAnalytics = mobileAnalytics;
            this.FirebasePerformance = firebasePerformance;
            // These static hooks are shared by HttpServiceClient and route into this instance's
            // methods.
            HttpServiceClient.VerifyAppVersionHandler = HandleVerifyAppVersion;
            HttpServiceClient.GenerateAppInfoHeadersHandler = HandleGenerateAppInfoHeaders;
            HttpServiceClient.LeaveBreadcrumbHandler = HandleLeaveBreadcrumbForServiceClient;
            HttpServiceClient.FirebasePerformancebHandler = FirebasePerformanceServiceClient;
            HttpServiceClient.CheckCacheabilityHandler = HandleCheckCacheability;

            // The field is still unset at this point, so the saved environment name is always
            // looked up on startup.
            if (this.AppEnvironment == null) {
                this.LoadAppEnvironment();
            }

            this.LoadSettings();
            this.LoadSelectedTheater();
            this.LoadLocation();
            this.LoadBulletinTrackingData();
            this.Mode = MobileAppMode.Online;
        }

        /// <summary>
        /// Replaces the constructor's empty dictionary with the cached one; a cache miss yields a
        /// new empty dictionary, so later lookups never meet null.
        /// </summary>
        private void LoadBulletinTrackingData()
        {
            _bulletinTrackingDictionary.Clear();

            _bulletinTrackingDictionary = DataService.GetCache<Dictionary<int, BulletinTracking>>(BulletinTrackingKey);            
            if (_bulletinTrackingDictionary == null)
            {
                _bulletinTrackingDictionary = new Dictionary<int, BulletinTracking>();
            }
            
        }
        private void SaveBulletinTrackingData(Dictionary<int, BulletinTracking> trackingDictionary)
        {
            // One year from now as a span, 365 or 366 days depending on whether a February 29
            // falls inside it.
            TimeSpan expiration = DateTime.Now.AddYears(1) - DateTime.Now;

            DataService.SaveBulletinTrackingData(BulletinTrackingKey, trackingDictionary, expiration);
        }

        private void SaveHotMovieTrackingData(HotMovieTracking hotMovieItem)
        {
            // One month from now as a span, 28 to 31 days depending on the current month.
            TimeSpan expiration = DateTime.Now.AddMonths(1) - DateTime.Now;
            // Stored under a composite key built from the movie id and "HM-", not under the raw
            // id.
            DataService.SaveHotMovieTrackingData(StringExtensions.CreateCompositeKey(hotMovieItem.Id, "HM-"), hotMovieItem, expiration);
        }

        public BulletinTracking? GetBulletinTracking(int id)
        {
            if (_bulletinTrackingDictionary.TryGetValue(id, out var trackingValue))
            {
                return trackingValue;
            }
            return null;
        }
        /// <summary>
        /// The id is used as the cache key unchanged. To find a record saved by
        /// UpdateHotMovieTracking, the caller must pass the same composite key that
        /// SaveHotMovieTrackingData builds.
        /// </summary>
        public HotMovieTracking? GetHotMovieTracking(string id)
        {
            var tracking = DataService.GetCache<HotMovieTracking>(id);
            if (tracking != null)
            {
                return tracking;
            }
            return null;
        }

        /// <summary>
        /// Looks up by the same Id that SaveCalendarAppTrackingData uses as its cache key.
        /// </summary>
        public CalendarEventTracking? GetCalendarEventTracking(string id)
        {
            var tracking = DataService.GetCache<CalendarEventTracking>(id);
            if (tracking != null)
            {
                return tracking;
            }
            return null;
        }

        /// <summary>
        /// Inserts or replaces by Id, then rewrites the whole dictionary to the cache with a fresh
        /// one-year expiry.
        /// </summary>
        public void UpdateBulletinTracking(BulletinTracking tracking)
        {
            if (_bulletinTrackingDictionary.ContainsKey(tracking.Id))
            {
                _bulletinTrackingDictionary[tracking.Id] = tracking;
            }
            else
            {
                _bulletinTrackingDictionary.Add(tracking.Id, tracking);
            }
            this.SaveBulletinTrackingData(_bulletinTrackingDictionary);
        }

        /// <summary>
        /// The in-memory record is replaced only when its Id matches; the passed record is saved to
        /// the cache either way.
        /// </summary>
        public void UpdateHotMovieTracking(HotMovieTracking tracking)
        {
            if (_hotMovieTracking.Id == tracking.Id)
            {
                _hotMovieTracking = tracking;
            }
            this.SaveHotMovieTrackingData(tracking);
        }

        public void UpdateCalendarEventTracking(CalendarEventTracking tracking)
        {
            if (_calendarEventTracking.Id == tracking.Id)
            {
                _calendarEventTracking = tracking;
            }
            this.SaveCalendarAppTrackingData(tracking);
        }
        private void SaveCalendarAppTrackingData(CalendarEventTracking calendarAppItem)
        {
            // Expiry is the time left until the event starts; for example, an event starting in 3
            // hours is cached for 3 hours.
            TimeSpan expiration = calendarAppItem.StartTime - DateTime.Now;
            DataService.SaveCache<CalendarEventTracking>(calendarAppItem.Id, calendarAppItem, expiration);
        }

        /// <summary>
        /// Push setup runs first and outside the try, so its errors reach the caller, and the
        /// _iterable registration is started but not awaited. Then, if settings allow, the device
        /// is registered with the mobile service using the GPS fix, or else the last saved one.
        /// Failures there are only logged.
        /// </summary>
        public async Task RegisterMobileDeviceAsync(bool enablePushNotifications) {
            // Register for Talvabex Push
            if (enablePushNotifications) {
                // A missing or stale token is renewed through the push helper instead of being
                // reused for registration.
                if (Instance.ShouldRenewTalvabexPushToken()) {
                    _pushNotificationHelper?.EnablePushNotificationsForDevice();
                } else {
                    this._iterable?.RegisterDeviceAsync(Account.Instance.Customer!, Lanrovo.Mobile.Forms.Settings.TalvabexPushToken!);
                }
            }

            try {
                if (this.Settings.EnableMobileRegistrationServiceCalls) {
                    var client = new MobileClient();
                    var mobileRegistrationRequest = new MobileRegistration() {
                        DeviceId = this.DeviceId,
                        CustomerId = Account.Instance.Customer?.Id, // This is just initially registering the device, not customer!
                        PlatformId = (int)this.Platform,
                        PnsToken = Lanrovo.Mobile.Forms.Settings.TalvabexPushToken!,
                        Latitude = this.GpsLatitude ?? this.GetLastSavedLatitude(),
                        Longitude = this.GpsLongitude ?? this.GetLastSavedLongitude(),
                        EnablePushNotifications = enablePushNotifications,
                        AppVersionNumber = this.AppInfo != null ? this.AppInfo.AppVersion : string.Empty,
                    };
                    await client.RegisterMobileDeviceAsync(mobileRegistrationRequest);
                }
            } catch (Exception exception) {
                this.LogException(exception);
            }
        }

        public void DisableDeviceForPushNotifications() {
            var pnsToken = Lanrovo.Mobile.Forms.Settings.TalvabexPushToken;
            // Nothing is disabled without a token; with no signed-in customer an empty email is
            // sent. The call is not awaited.
            if (!string.IsNullOrEmpty(pnsToken)) {

                var email = Account.Instance?.Customer?.Email ?? string.Empty;
                _iterable?.DisableDeviceAsync(pnsToken, email);
            }
        }

        /// <summary>
        /// Links the device to the current customer, first through _iterable and then, if enabled,
        /// through the mobile service. Any failure is logged, and a failure in the first step skips
        /// the second.
        /// </summary>
        public async Task UpdateMobileRegistrationUserAsync() {
            try {
                await this._iterable.RegisterDeviceAsync(Account.Instance.Customer!, Lanrovo.Mobile.Forms.Settings.TalvabexPushToken!);
                if (this.Settings.EnableMobileRegistrationServiceCalls) {
                    var client = new MobileClient();
                    await client.UpdateMobileRegistrationUserAsync(this.DeviceId, Account.Instance.Customer?.Id);
                }
            } catch (Exception exception) {
                this.LogException(exception);
            }
        }

        /// <summary>
        /// Passing null for both clears the location on the server, as ClearGpsLocation does.
        /// </summary>
        public async Task UpdateMobileRegistrationLocationAsync(float? latitude, float? longitude) {
            try {
                if (this.Settings.EnableMobileRegistrationServiceCalls) {
                    var client = new MobileClient();
                    await client.UpdateMobileRegistrationLocationAsync(this.DeviceId, latitude, longitude);
                }
            } catch (Exception exception) {
                this.LogException(exception);
            }
        }

        public async Task UpdateMobileRegistrationDeviceSettingsAsync(bool enablePushNotifications, string appVersion) {
            try {
                if (this.Settings.EnableMobileRegistrationServiceCalls) {
                    var client = new MobileClient();
                    await client.UpdateMobileRegistrationDeviceSettingsAsync(this.DeviceId, (int)Platform, enablePushNotifications, appVersion);
                }
            } catch (Exception exception) {
                this.LogException(exception);
            }
        }

        /// <summary>
        /// True when there is no token, or when it was set longer ago than
        /// PushTokenExpirationMinutes. For example, with 60 minutes and a token set 90 minutes ago,
        /// the result is true.
        /// </summary>
        public bool ShouldRenewTalvabexPushToken() {
            return (string.IsNullOrEmpty(Lanrovo.Mobile.Forms.Settings.TalvabexPushToken) || ((DateTime.Now - Lanrovo.Mobile.Forms.Settings.LastTimeTalvabexPushTokenSet) > TimeSpan.FromMinutes(this.Settings.PushTokenExpirationMinutes)));
        }
        #endregion Construction/Initialization

        #region Data Access

        /// <summary>
        /// Locks the instance so concurrent selections don't interleave, and ignores a null
        /// theater. The theater's coordinates become the selection location, the choice is saved,
        /// and SelectedTheaterChanged fires inside the lock unless silent is set.
        /// </summary>
        public void SetSelectedTheater(BasicTheater theater, bool silent = false) {
            lock (this) {
                if (theater != null) {
                    this._selectedTheater = theater;
                    this.SetSelectionLocation(theater.Latitude, theater.Longitude);
                    this.SaveSelectedTheater();
                    if (this.SelectedTheaterChanged != null && !silent) {
                        SelectedTheaterChangedArgs args = new SelectedTheaterChangedArgs() {
                            SelectedTheater = theater,
                        };
                        this.SelectedTheaterChanged(this, args);
                    }
                }
            }
        }

        private void SaveSelectedTheater() {
            try {
                // Saved as JSON so LoadSelectedTheater can restore it on the next start.
                var theaterString = Newtonsoft.Json.JsonConvert.SerializeObject(this._selectedTheater);
                this._fileHandler.WriteAllText(DataDir, SelectedTheaterFilename, theaterString);
            } catch (Exception exception) {
                this.LogException(exception);
                // do nothing.
            }
        }

        /// <summary>
        /// Clears memory and file together, so the next start does not restore the old theater.
        /// </summary>
        private void DiscardSelectedTheater() {
            try {
                this._selectedTheater = null;
                this._fileHandler.DeleteFile(DataDir, SelectedTheaterFilename);
            } catch (Exception exception) {
                this.LogException(exception);
            }
        }

        private void SetSelectedDate(DateTime value) {
            // Only the date part is kept, so choosing another time on the same day raises no
            // event; moving from today 00:00 to today 14:30 changes nothing.
            if (this._selectedDate != value.Date) {
                this._selectedDate = value.Date;
                if (this.SelectedDateChanged != null) {
                    var args = new SelectedDateChangedArgs() {
                        SelectedDate = this._selectedDate
                    };
                    this.SelectedDateChanged(this, args);
                }
            }
        }
        private void SaveAppEnvironment() {
            if (this._fileHandler != null) {
                try {
                    // Only the environment name is stored; LoadAppEnvironment maps it back to an
                    // entry of AppEnvironments.Items.
                    this._fileHandler.WriteAllText(DataDir, AppEnvironmentFilename, this._appEnvironment!.Name);
                } catch (Exception exception) {
                    this.LogException(exception);
                }
            }
        }

        private void LoadAppEnvironment(){
            try {
                if (this._fileHandler.FileExists(DataDir, AppEnvironmentFilename)) {
                    var appEnvironmentName = this._fileHandler.ReadAllText(DataDir, AppEnvironmentFilename);
                    // A stored name that matches no known environment leaves _appEnvironment null.
                    this._appEnvironment = AppEnvironments.Items.Where(x => x.Name == appEnvironmentName).FirstOrDefault();
                }
            } catch (Exception exception) {
                this._fileHandler.DeleteFile(DataDir, AppEnvironmentFilename);
                this.LogException(exception);
            }
        }

        /// <summary>
        /// Checks memory first, then the file. Only if both are empty does it create a new GUID in
        /// "N" form (32 hex digits, no hyphens), which is saved so later starts reuse it.
        /// </summary>
        private string GetDeviceId() {
            if (!string.IsNullOrEmpty(this._deviceId))
                return this._deviceId;

            this.LoadDeviceId();
            if (!string.IsNullOrEmpty(this._deviceId))
                return this._deviceId;

            this._deviceId = System.Guid.NewGuid().ToString("N");
            this.SaveDeviceId();
            return this._deviceId;
        }

        private void LoadDeviceId() {
            try {
                if (this._fileHandler.FileExists(DataDir, DeviceIdFilename)) {
                    this._deviceId = this._fileHandler.ReadAllText(DataDir, DeviceIdFilename);
                    if (!string.IsNullOrEmpty(this._deviceId)) {
                        this.TraceDebug(nameof(MobileApp), "LoadDeviceId: DeviceId is {DeviceId}");
                    }
                }
            } catch (Exception exception) {
                this.LogException(exception);
                // do nothing.
            }
        }

        private void LoadSelectedTheater() {
            try {
                if (this._fileHandler.FileExists(DataDir, SelectedTheaterFilename)) {
                    var theaterString = this._fileHandler.ReadAllText(DataDir, SelectedTheaterFilename);
                    this._selectedTheater = Newtonsoft.Json.JsonConvert.DeserializeObject<BasicTheater>(theaterString);
                    // A saved theater without TheaterImages gets an empty list and is saved again,
                    // so readers of the list don't meet null.
                    if (this._selectedTheater != null && this._selectedTheater.TheaterImages == null) {
                        this._selectedTheater.TheaterImages = new List<TheaterImage>();
                        this.SaveSelectedTheater();
                    }

                    if (this.SelectedTheater != null) {
                        this.SetSelectionLocation(this.SelectedTheater.Latitude, this.SelectedTheater.Longitude);
                    }
                }
            } catch (Exception exception) {
                // A file that cannot be read or parsed is deleted, so it does not fail again on
                // every start.
                this._fileHandler.DeleteFile(DataDir, SelectedTheaterFilename);
                this.LogException(exception);
            }
        }

        private bool GetHasLocation() {
            if (Latitude != null) {
                if (Longitude != null) {
                    return true;
                }
            }
            return false;
        }
        private bool GetHasGpsLocation() {
            if (this.GpsLatitude != null) {
                if (this.GpsLongitude != null) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True if any coordinates are known (GPS, selected theater or saved fix) or a zip code was
        /// searched.
        /// </summary>
        public bool GetHadSearchLocation()
        {
            if (GetHasLocation() || GetHasGpsLocation() || !String.IsNullOrEmpty(LastSearchedZipCode))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Called with the selected theater's position; GetLatitude and GetLongitude use it only
        /// when there is no GPS fix.
        /// </summary>
        public void SetSelectionLocation(float lat, float lon) {
            this._selectionLat = lat;
            this._selectionLon = lon;
        }

        /// <summary>
        /// Locks the instance and ignores an identical fix. The server is told only on the first
        /// fix or after a move of more than 5 miles; from 40.0,-75.0 to 40.1,-75.0 is about 6.9
        /// miles, so an update is sent without being awaited. Every changed fix is saved to disk.
        /// </summary>
        public void SetGpsLocation(float lat, float lon) {
            lock (this) {
                if (lat == this.GpsLatitude && lon == this.GpsLongitude) {
                    return;
                }
                if (this.GpsLatitude == null || this.GpsLongitude == null
                    || DistanceInMiles(lat, lon, (float)this.GpsLatitude!, (float)this.GpsLongitude!) > 5) {
                    _ = this.UpdateMobileRegistrationLocationAsync(lat, lon);
                }
                this.GpsLatitude = lat;
                this.GpsLongitude = lon;
                this.SaveLocation();
            }
        }

        /// <summary>
        /// Clears the in-memory fix and the saved file, then tells the server there is no location;
        /// errors are logged.
        /// </summary>
        public async Task ClearGpsLocation() {
            try {
                this.GpsLatitude = null;
                this.GpsLongitude = null;
                this._fileHandler.DeleteFile(DataDir, SavedLocationFilename);
                await this.UpdateMobileRegistrationLocationAsync(null, null);
            } catch (Exception exception) {
                this.LogException(exception);
                // do nothing.
            }
        }

        private void SaveDeviceId() {
            try {
                this._fileHandler.WriteAllText(DataDir, DeviceIdFilename, this._deviceId!);
            } catch (Exception exception) {
                this.LogException(exception);
                // do nothing.
            }
        }

        /// <summary>
        /// Writes the current GPS fix; the next start reads it back into _savedLat and _savedLon.
        /// </summary>
        private void SaveLocation() {
            try {
                var location = new Location() {
                    Latitude = (float)this.GpsLatitude!,
                    Longitude = (float)this.GpsLongitude!,
                };
                var locationIsString = Newtonsoft.Json.JsonConvert.SerializeObject(location);
                this._fileHandler.WriteAllText(DataDir, SavedLocationFilename, locationIsString);
            } catch (Exception exception) {
                this.LogException(exception);
            }
        }

        private void LoadLocation() {
            try {
                if (this._fileHandler.FileExists(DataDir, SavedLocationFilename)) {
                    var locationString = this._fileHandler.ReadAllText(DataDir, SavedLocationFilename);
                    var location = Newtonsoft.Json.JsonConvert.DeserializeObject<Location>(locationString);
                    this._savedLat = location.Latitude;
                    this._savedLon = location.Longitude;
                }
            } catch (Exception exception) {
                this.LogException(exception);
                this._fileHandler.DeleteFile(DataDir, SavedLocationFilename);
                // do nothing.
            }
        }

        /// <summary>
        /// Preference order: the current GPS fix, then the selected theater's position, then the
        /// fix saved by an earlier run. Returns null only if none is known.
        /// </summary>
        public float? GetLatitude() {
            // Get latitude preference.
            if (this.GpsLatitude != null) {
                return this.GpsLatitude;
            } else if (this._selectionLat != null) {
                return this._selectionLat;
            } else if (this._savedLat != null) {
                return this._savedLat;
            } else {
                return null;
            }
        }

        /// <summary>
        /// Same preference order as GetLatitude, applied to longitude.
        /// </summary>
        public float? GetLongitude() {
            // Get longitude preference.
            if (this.GpsLongitude != null) {
                return this.GpsLongitude;
            } else if (this._selectionLon != null) {
                return this._selectionLon;
            } else if (this._savedLon != null) {
                return this._savedLon;
            } else {
                return null;
            }
        }

        private class Location {
            public float Latitude { get; set; }

            public float Longitude { get; set; }
        }

        /// <summary>
        /// Reloads the file when no saved value is in memory, so a fix saved during this run can
        /// also be returned.
        /// </summary>
        public float? GetLastSavedLatitude() {
            if (this._savedLat == null)
                this.LoadLocation();

            if (this._savedLat == null)
                return null;
            else
                return this._savedLat;
        }

        public float? GetLastSavedLongitude() {
            if (this._savedLon == null)
                this.LoadLocation();

            if (this._savedLon == null)
                return null;
            else
                return this._savedLon;
        }

        /// <summary>
        /// Fetches configuration with the client's version check and override address turned off,
        /// saves it to disk, then applies it to Settings. Generic messages are loaded next, and a
        /// failure there is only traced. Finally the override address from the new settings is set
        /// on MobileClient statically. Errors from the configuration call itself go to the caller.
        /// </summary>
        public async Task RefreshSettings() {
            this.TraceDebug(nameof(MobileApp), "Refreshing Settings...");
            var client = new MobileClient();
            client.CheckAppVersion = false;
            client.UseOverrideAddress = false;
            var settingsResponse = await client.ConfigurationAsync((int)this.AppInfo.Platform);
            if (settingsResponse?.Data != null) {
                this.SaveSettings(settingsResponse.Data);
                this.Settings.Update(settingsResponse.Data);
            }

            try {
                // This is done to prevent older client code from crashing, we will just log the exception until all the client app code catches up to the changes
                var response = await client.GetGenericMessages();

                if (response != null)
                {
                    this.GenericMessages = response.Data;
                }
            } catch (Exception exception){
                this.TraceDebug("*** Error getting Generic Messages ***", exception.Message);
            }

            

            MobileClient.OverrideServiceAddress = this.Settings.OverrideServiceAddress;
        }

        /// <summary>
        /// Saved so LoadSettings can apply the last known configuration at the next start, before
        /// RefreshSettings runs.
        /// </summary>
        private void SaveSettings(ConfigSettings settings) {
            try {
                var settingsString = Newtonsoft.Json.JsonConvert.SerializeObject(settings);
                this._fileHandler.WriteAllText(DataDir, ConfigSettingsFilename, settingsString);
            } catch (Exception exception) {
                this.LogException(exception);
                // do nothing.
            }
        }

        private void LoadSettings() {
            try {
                if (this._fileHandler.FileExists(DataDir, ConfigSettingsFilename)) {
                    var settingsString = this._fileHandler.ReadAllText(DataDir, ConfigSettingsFilename);
                    var settings = Newtonsoft.Json.JsonConvert.DeserializeObject<ConfigSettings>(settingsString);
                    this.Settings.Update(settings);
                }
            } catch (Exception exception) {
                this._fileHandler.DeleteFile(DataDir, ConfigSettingsFilename);
                this.LogException(exception);
                // do nothing.
            }
        }

        /// <summary>
        /// Overwrites the single stored search term.
        /// </summary>
        public void SaveOmniSearch(string searchTerm) {
            try {
                this._fileHandler.WriteAllText(DataDir, OmniSearchFilename, searchTerm!);
            } catch (Exception exception) {
                this.LogException(exception);
                // do nothing.
            }
        }

        /// <summary>
        /// Returns an empty string when nothing is stored or reading fails.
        /// </summary>
        public string LoadOmniSearch() {
            string result = string.Empty;
            try {
                if (this._fileHandler.FileExists(DataDir, OmniSearchFilename)) {
                    result = this._fileHandler.ReadAllText(DataDir, OmniSearchFilename);
                }
            } catch (Exception exception) {
                this._fileHandler.DeleteFile(DataDir, OmniSearchFilename);
                this.LogException(exception);
            }
            return result;
        }

        /// <summary>
        /// Locks on the file handler so concurrent log writes don't interleave. In a loaded
        /// non-release environment, the exception text plus any MobileException extra info as "key
        /// : value" lines goes to a time-named file in the logs folder and to the tracer. In every
        /// case it is then reported to MobileAnalytics if present, and failures in either step are
        /// swallowed.
        /// </summary>
        public void LogException(Exception exception) {
            lock (this._fileHandler) {
                if (this.AppEnvironment != null && !this.AppEnvironment.IsReleaseMode) {
                    try {
                        var fileName = DateTime.Now.ToString("u") + LogFileExtension;
                        var text = exception.ToString();

                        if (exception is MobileException mobileException) {
                            var extraInformation = string.Empty;
                            foreach (var keyValue in mobileException.GetAdditionalInfo(null)) {
                                extraInformation += keyValue.Key + " : " + keyValue.Value + Environment.NewLine;
                            }

                            text += Environment.NewLine + Environment.NewLine + extraInformation;
                        }

                        this._fileHandler.WriteAllText(LogDir, fileName, text);
                        this.TraceDebug(nameof(MobileApp), text);
                    } catch { }
                }

                if (this.MobileAnalytics != null) {
                    try {
                        if (exception is MobileException networkException) {
                            this.MobileAnalytics.ReportException(networkException, networkException.GetAdditionalInfo(null));
                        } else {
                            this.MobileAnalytics.ReportException(exception, null);
                        }
                    } catch { }
                }
            }
        }

        /// <summary>
        /// The regex keeps the shortest prefix that holds six slashes: the scheme's two, the one
        /// after the host, and three path segments. A request to a host with path /a/b/c/d is
        /// traced under a name ending in /a/b/c/. A URL with fewer than six slashes neither starts
        /// nor stops a trace.
        /// </summary>
        public void CreateCustomTrace(string fullRequestUrl, bool start) {
            try {
                if (!string.IsNullOrEmpty(fullRequestUrl)) {
                    var myRegex = new System.Text.RegularExpressions.Regex(@"((.*?/){6})");
                    var match = myRegex.Match(fullRequestUrl);
                    if (match.Success) {
                        if (start) {
                            Instance.FirebasePerformance.StartTrace(match.ToString());
                        } else {
                            Instance.FirebasePerformance.StopTrace();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Sends the event only when Settings.BreadcrumbingLevel is at least the level's numeric
        /// value. The timestamp is added to the caller's own dictionary, or to a new one when none
        /// is passed, and any failure is swallowed.
        /// </summary>
        public void LeaveBreadcrumb(BreadcrumbLevel level, string name, IDictionary<string, string>? properties = null, bool addTimestamp = true) {
            try {
                if (Instance.Settings.BreadcrumbingLevel >= (int)level) {
                    if (addTimestamp) {
                        if (properties == null) {
                            properties = new Dictionary<string, string>();
                        }
                        properties.Add("Timestamp", DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss.fff"));
                    }
                    Microsoft.AppCenter.Analytics.Analytics.TrackEvent(name, properties);
                }
            } catch (Exception) { }
        }

        /// <summary>
        /// A null customer is ignored; otherwise the id is set for App Center and for
        /// MobileAnalytics.
        /// </summary>
        public void SetAnalyticsUser(BasicCustomer? customer) {
            try {
                if (customer == null) {
                    return;
                }

                Microsoft.AppCenter.AppCenter.SetUserId(customer.Id.ToString());
                this.MobileAnalytics!.SetUserId(customer.Id.ToString());
            } catch (Exception) { }
        }

        /// <summary>
        /// Runs on the thread pool and deletes every file in the logs folder.
        /// </summary>
        public Task CleanupLogsAsync() {
            return Task.Run(() => {
                foreach (var fileName in this._fileHandler.GetFileNames(LogDir, "*.*")) {
                    this._fileHandler.DeleteFile(LogDir, fileName);
                }
            });
        }

        /// <summary>
        /// Spherical law of cosines. The cosine c of the central angle is built from the
        /// coordinates, with degrees turned into radians by dividing by 57.29578. atan(sqrt(1 -
        /// c^2) / c) turns c into the angle, and 3959 scales it to miles; two points 0.1 degree of
        /// latitude apart give about 6.9.
        /// </summary>
        public static double DistanceInMiles(float lat1, float lon1, float lat2, float lon2) {
            return Math.Abs(3959 * Math.Atan(Math.Sqrt(1 - Math.Pow(Math.Sin(lat1 / 57.29578f) * Math.Sin(lat2 / 57.29578f) + Math.Cos(lat1 / 57.29578f) * Math.Cos(lat2 / 57.29578f) * Math.Cos(Math.Abs(lon2 - lon1) / 57.29578f), 2)) / (Math.Sin(lat1 / 57.29578f) * Math.Sin(lat2 / 57.29578f) + Math.Cos(lat1 / 57.29578f) * Math.Cos(lat2 / 57.29578f) * Math.Cos(Math.Abs(lon2 - lon1) / 57.29578f))));
        }

        /// <summary>
        /// -1 signals that there is no GPS fix; DistanceString shows it as "?? Miles".
        /// </summary>
        public double DistanceFromGPSInMiles(float lat, float lon) {
            if (this.HasGpsLocation) {
                return DistanceInMiles(lat, lon, (float)this.GpsLatitude!, (float)this.GpsLongitude!);
            }
            return -1.0; // indicates unknown
        }

        public string DistanceString(float lat, float lon) {
            double distance = this.DistanceFromGPSInMiles(lat, lon);
            return this.DistanceString(distance);
        }

        /// <summary>
        /// For example, 0.4 gives "&lt; 1 Mile" and 1234.56 gives "1,234.6 Miles" under en-US
        /// formatting.
        /// </summary>
        public string DistanceString(double distance) {
            if (distance < 0) {
                return "?? Miles";
            } else if (distance >= 0 && distance < 1) {
                return "< 1 Mile";
            } else {
                return string.Format("{0:#,##0.0} Miles", distance);
            }
        }

        /// <summary>
        /// Sorts nearest to the GPS fix first. Without a fix the list is left unchanged, which also
        /// keeps CompareTheaterDistance from reading a missing fix.
        /// </summary>
        public void SortTheatersByDistance(List<BasicTheater> theathers) {
            if (this.HasGpsLocation) {
                theathers.Sort(new Comparison<BasicTheater>(this.CompareTheaterDistance));
            }
        }

        /// <summary>
        /// Two passes, by trimmed city and then by trimmed state, both ignoring case; the second
        /// pass sets the final order by state.
        /// </summary>
        public void SortPartialMatchesByCityState(List<CityStateLocation> partialMatches) {
            partialMatches.Sort(new Comparison<CityStateLocation>((CityStateLocation x, CityStateLocation y) => { return string.Compare(x.City.Trim(), y.City.Trim(), StringComparison.OrdinalIgnoreCase); }));
            partialMatches.Sort(new Comparison<CityStateLocation>((CityStateLocation x, CityStateLocation y) => { return string.Compare(x.State.Trim(), y.State.Trim(), StringComparison.OrdinalIgnoreCase); }));
        }

        /// <summary>
        /// Requires a GPS fix, since it reads GpsLatitude.Value and GpsLongitude.Value directly.
        /// </summary>
        public int CompareTheaterDistance(BasicTheater x, BasicTheater y) {
            var xdist = DistanceInMiles(x.Latitude, x.Longitude, this.GpsLatitude!.Value, this.GpsLongitude!.Value);
            var ydist = DistanceInMiles(y.Latitude, y.Longitude, this.GpsLatitude!.Value, this.GpsLongitude!.Value);
            if (xdist < ydist) {
                return -1;
            } else if (xdist == ydist) {
                return 0;
            } else {
                return 1;
            }
        }

        /// <summary>
        /// For example, a Monday the 5th gives "Mon", a newline, then "5"; the day name comes from
        /// the enum name.
        /// </summary>
        public static string GetDayLabelString(DateTime date) {
            return date.DayOfWeek.ToString().Substring(0, 3) + Environment.NewLine + date.Day.ToString();
        }

        /// <summary>
        /// For example, Monday March 5 gives "Mon", a newline, then "3/5", with the separator taken
        /// from the current culture.
        /// </summary>
        public static string GetMonthLabelString(DateTime date) {
            return date.DayOfWeek.ToString().Substring(0, 3) + Environment.NewLine + date.ToString("M/d");
        }

        public void TraceDebug(string tag, string message) => this._tracer?.TraceDebug(tag, message);
        public void TraceWarn(string tag, string message) => this._tracer?.TraceWarn(tag, message);
        public void TraceError(string tag, string message) => this._tracer?.TraceError(tag, message);

        /// <summary>
        /// Always sends the message to the tracer. Only when a filename is given and
        /// EnableTraceFiles is on does it also hand the message to AppendToFile for the traces
        /// folder, by default with a 12-hour "hh" timestamp appended.
        /// </summary>
        public void TraceInfo(string tag, string message, string? filename = null, bool addTimestamp = true) {
            this._tracer?.TraceInfo(tag, message);

            if (filename != null && Lanrovo.Mobile.Forms.Settings.EnableTraceFiles) {
                if (addTimestamp) {
                    message += $" | Timestamp={DateTime.Now:MM/dd/yyyy hh:mm:ss.fff}";
                }
                this.AppendToFile(TraceDir, filename, message);
            }
        }
        public void AppendToFile(string folder, string filename, string content) {
        }
        /// <summary>
        /// A blank minimum means no restriction. Versions are compared as System.Version, so "2.10"
        /// beats "2.9", and a version with fewer parts ranks lower: "2.9" is below a minimum of
        /// "2.9.0". A non-numeric string makes Version throw, which is not caught here.
        /// </summary>
        private bool IsAppVersionSupported(string currentVersion, string minimumVersion) {
            if (string.IsNullOrWhiteSpace(minimumVersion)) {
                return true;
            }

            var current = new Version(currentVersion);
            var minimum = new Version(minimumVersion);

            return current.CompareTo(minimum) >= 0;
        }

        /// <summary>
        /// True only on iOS phones, not on iPads or other platforms.
        /// </summary>
        public bool IsAppleWalletSupported
        {
            get
            {
                return Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.iOS && Xamarin.Forms.Device.Idiom == Xamarin.Forms.TargetIdiom.Phone;
            }
        }

        /// <summary>
        /// Runs the same check that is registered with HttpServiceClient, with empty request
        /// details.
        /// </summary>
        public void VerifyAppVersion() {
            this.HandleVerifyAppVersion(string.Empty, string.Empty, string.Empty);
        }

        /// <summary>
        /// The minimum comes from the platform's setting, and platforms other than iOS and Android
        /// get an empty minimum, so they always pass. An unsupported version throws
        /// AppVersionNotSupportedException carrying the request details.
        /// </summary>
        private void HandleVerifyAppVersion(string requestServer, string requestUrl, string method) {
            string minimumAppVersion;
            switch (this.Platform) {
                case Platform.iOS:
                    minimumAppVersion = this.Settings.MinimumIosAppVersion;
                    break;

                case Platform.Droid:
                    minimumAppVersion = this.Settings.MinimumDroidAppVersion;
                    break;

                default:
                    minimumAppVersion = string.Empty;
                    break;
            }
            string currentAppVersion = this.GetCurrentAppVersion();

            if (!this.IsAppVersionSupported(currentAppVersion, minimumAppVersion)) {
                throw new AppVersionNotSupportedException(requestServer, requestUrl, method, minimumAppVersion, currentAppVersion);
            }
        }

        /// <summary>
        /// Reading DeviceId here may create and save an id.
        /// </summary>
        private Dictionary<string, string> HandleGenerateAppInfoHeaders() {
            return new Dictionary<string, string> {
                { "APP_VERSION", this.GetCurrentAppVersion() },
                { "APP_PLATFORM", this.Platform.ToString() },
                { "DEVICE_ID", this.DeviceId },
                { "OS_VERSION", this.GetCurrentOSVersion() },
            };
        }

        /// <summary>
        /// Service-client breadcrumbs always use Level3, so they are sent only when
        /// BreadcrumbingLevel reaches that level.
        /// </summary>
        private void HandleLeaveBreadcrumbForServiceClient(string name, IDictionary<string, string>? properties = null) {
            MobileApp.Instance.LeaveBreadcrumb(BreadcrumbLevel.Level3, name, properties);
        }

        private void FirebasePerformanceServiceClient(string fullRequestUrl, bool start) {
            MobileApp.Instance.CreateCustomTrace(fullRequestUrl, start);
        }

        /// <summary>
        /// Maps a client's class name to its caching flag. The extra "EnableOptimizedCacheCalls"
        /// key reads that setting, and any other name is treated as not cacheable.
        /// </summary>
        private bool HandleCheckCacheability(string name) {
            switch (name) {
                case nameof(CustomerClient):
                    return this.Settings.EnableCustomerClientCaching;
                case nameof(LoyaltyClient):
                    return this.Settings.EnableLoyaltyClientCaching;
                case nameof(SubscriptionsClient):
                    return this.Settings.EnableSubscriptionsClientCaching;
                case "EnableOptimizedCacheCalls":
                    return this.Settings.EnableOptimizedCacheCalls;
                default:
                    return false;
            }
        }

        private string GetCurrentAppVersion() {
            return this.AppInfo.AppVersion;
        }
        private string GetCurrentOSVersion() {
            return this.AppInfo.OsVersion;
        }
        #endregion Data Access

        #region Data Binding
        /// <summary>
        /// Overwrites the id in memory and in the saved file.
        /// </summary>
        private void SetDeviceId(string deviceId) {
            this._deviceId = deviceId;
            this.SaveDeviceId();
        }
        #endregion Data Binding

        #region IMobileAnalyticsService Integration
        /// <summary>
        /// May be null; LogException checks for that before reporting.
        /// </summary>
        public IMobileAnalytics? MobileAnalytics { get; private set; }
        #endregion

        #region IFirebasePerformance Integration
        public IFirebasePerformance FirebasePerformance { get; private set; }
        #endregion

        #region Constants/Enumerations

        public enum LastSearchMode {
            GeoLocation,
            ZipCode
        }

        #endregion
    }
}
