/*
 * Exposes the app's downloaded configuration as typed, read-only properties. Each property looks
 * up a named entry in the current ConfigSettings and falls back to a built-in default when the
 * entry is missing or its text won't convert. Every getter goes through one of three private
 * helpers that search by name without regard to case, and nothing is cached per property, so a
 * read always reflects the set last passed to Update. Update compares the incoming set with the
 * one it holds and swaps it in. It then logs and raises SettingChanged once for each added,
 * changed or removed entry, and finally rebuilds the parsed list of ignorable web-view paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lanrovo.Mobile.Common;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms
{
    public class MobileSettings
    {
        // Default values assure that we're never trying to rely on something that's only defined on the api side.
        private const int DEFAULT_HOUSEKEEPING_DELAY_SECONDS = 300;
        private const int DEFAULT_TOUCH_ID_EXPIRE_MINUTES = 60;
        private const int DEFAULT_CHECK_AVAILABILTY_EXPIRE_MINUTES = 60;
        private const int DEFAULT_SHOWTIME_CUTOFF_MINUTES = 20;
        private const int DEFAULT_VRSHOWTIME_CUTOFF_MINUTES = 1;
        private const int DEFAULT_LOYALTY_REBRANDING_ANNOUNCEMENT_MAX_VIEWS = 30;
        private const string DEFAULT_POINT_EXPIRATION_DISPLAY_START_DATE = "1/1/2019";
        private const string DEFAULT_GUEST_SERVICE_OPTIONS_URL = "https://www.movie-theaters.example/guest-services";
        private const string DEFAULT_DONT_SELL_MY_PERSONAL_INFO_URL = "https://www.movie-theaters.example/my-personal-information";
        private const string DEFAULT_REFUND_TICKETS_URL = "https://www.movie-theaters.example/refund-request";
        private const string DEFAULT_REFUND_TICKETS_WITH_CONFIRMATION_NUMBER_URL = "https://www.movie-theaters.example/Refund";
        private const string DEFAULT_GIFT_CARD_BALANCE_URL = "https://www.movie-theaters.example/giftcards";
        private const string DEFAULT_MCP_MORE_INFO_URL = "https://www.movie-theaters.example/faqs";
        private const string DEFAULT_PRIVATE_EVENTS_URL = "https://www.movie-theaters.example/private-events";
        private const string DEFAULT_MERCHANDISE_URL = "https://shop.movie-theaters.example";
        private const string DEFAULT_TIER_PROGRESS_WEBVIEW_URL = "https://www.movie-theaters.example/movie-rewards/tier-progress/mobile";
        private const int DEFAULT_MOVIE_RECOMMENDATIONS_TIMEOUT_MILLISECONDS = 3000;
        private const int DEFAULT_TRENDING_MOVIES_TIMEOUT_MILLISECONDS = 3000;
        private const string DEFAULT_WEBVIEW_IGNORABLE_PATHS_STR = "/fpc/fpcset.html";
        private const string DEFAULT_CS_PHONE_NUMBER = "1-800-555-0100";
        private const string DEFAULT_CS_PHONE_NUMBER_VANITY = "1-800-555-0199";
        /// <summary>
        /// This works out to 1440 minutes; the product is folded at compile time, so the member can
        /// stay a const.
        /// </summary>
        private const int DEFAULT_PUSH_TOKEN_EXPIRATION_MINUTES = 24 * 60;  // 24 hours
        private const int DEFAULT_RSA_KEY_SIZE = 2048;
        private const string DEFAULT_RSA_PUBLIC_KEY = "";
        private const int DEFAULT_NUM_OF_SHOWDATES_TO_DISPLAY = 60;
        private const bool DEFAULT_ENABLE_SHARE_SHOWTIMES = false;
        private const bool DEFAULT_ENABLE_MFA_ENROLLMENT_AT_SIGN_IN = false;
        private const bool DEFAULT_ENABLE_EMBEDDED_VIDEO_PLAYER = true;
        private const bool DEFAULT_ENABLE_UPSELL_SIAT_VIEW = true;
        private const bool DEFAULT_ENABLE_REWARD_PROGRESS_BAR_VIEW = true;
        private const bool DEFAULT_ENABLE_BULLETIN_VIEW = true;
        private const bool DEFAULT_ENABLE_TALVABEX_PLATINUM_GRADIENT_VIEW = true;
        private const bool DEFAULT_ENABLE_HOME_PAGE_PROMO_ADS_VIEW = true;
        private const bool DEFAULT_ENABLE_FEATURED_MOVIES_VIEW = true;
        private const bool DEFAULT_ENABLE_HOME_WATCH_LIST_VIEW = true;
        private const bool DEFAULT_ENABLE_GO_NOW_VIEW = true;
        private const bool DEFAULT_ENABLE_FEATURED_REWARD_SCROLLER_VIEW = true;
        private const bool DEFAULT_ENABLE_PERFORMANCE_MONITORING_DATA_COLLECTION = true;
        private const int DEFAULT_BREADCRUMBING_LEVEL = 3;
        /// <summary>
        /// DateTime values can't be declared const in C#, so this default is a readonly instance
        /// field instead.
        /// </summary>
        private readonly DateTime DEFAULT_SHOW_MCP_WELCOME_30_DAYS_DATE = new DateTime(2022, 01, 01);
        private const bool DEFAULT_ENABLE_HOT_MOVIE_VIEW = false;
        private const bool DEFAULT_ENABLE_REFUND_WEBVIEW = true;
        private const bool DEFAULT_ENABLE_VALID_COOKIES_CHECK = false;
        private readonly int DEFAULT_INAPP_MESSAGE_POLLING_DELAY_MINUTES = 5;
        /// <summary>
        /// The whole HTML fragment is built from literals and is used only when MFAPhoneSMSHtmlText
        /// is absent or null, so a server value replaces all of it rather than a part.
        /// </summary>
        private readonly string DEFAULT_MFA_PHONE_SMS_HTML_TEXT = "<strong>Phone SMS:</strong> Lanrovo will send you 1 SMS message per request. Message and data rates may apply. Text STOP to opt out of messages at any time. " +
            "Visit our <a style=\"color: #dd0000\" href=\"https://www.movie-theaters.example/privacy-policy\">Privacy Policy</a>" +
            " or <a style=\"color: #dd0000\" href=\"https://www.movie-theaters.example/faqs/two-factor-authentication-2fa-faqs\">SMS Terms and FAQ</a>" +
                " for more information.";
        private const bool DEFAULT_ENABLE_GEOFENCE_MONITORING = false;
        private const int DEFAULT_GEOFENCE_SHOWTIME_WINDOW_MINUTE = 60;
        private const int DEFAULT_GEOFENCE_REGION_RADIUS_METERS = 100;
        private const bool DEFAULT_SHOW_ALDEVIK_AD_VIEW = false;
        private const bool DEFAULT_ENABLE_DIGITAL_FESTIVAL_BADGES = false;
        private const int DEFAULT_SPECIAL_EVENT_ID = 164535;
        private readonly string DEFAULT_DIGITAL_FESTIVAL_BADGES_PATH = "specialevent/mobile";
        private const string DEFAULT_SMS_OPT_BACK_IN_TEXT = "If you've previously unsubscribed from SMS alerts, you must text START to 55555 to start receiving messages again";

        /// <summary>
        /// Used only by Update, to write one debug line per detected setting change.
        /// </summary>
        private readonly ITalvabexTracer _tracer;
        /// <summary>
        /// Assigned only by the constructor and by Update, which replaces the whole object; each
        /// getter searches whichever instance is held at the moment it runs.
        /// </summary>
        private ConfigSettings _settings;

        /// <summary>
        /// Raised by Update after _settings already holds the new set, so handlers that read
        /// properties see new values. For additions OldValue is not assigned, and for removals
        /// NewValue is not assigned.
        /// </summary>
        public event EventHandler<MobileSettingChangedArgs> SettingChanged;

        public string OverrideServiceAddress {
            // With no default given, a missing entry yields null, as it does for every string
            // property below that passes no second argument.
            get { return GetSettingValue<string>("OverrideServiceAddress"); }
        }

        public string AboutUsUrl {
            get { return GetSettingValue<string>("AboutUsUrl"); }
        }

        public string FaqUrl {
            get { return GetSettingValue<string>("FaqUrl"); }
        }

        /// <summary>
        /// This reads the key "MpaaUrl", so the server entry must use that spelling rather than the
        /// property's name.
        /// </summary>
        public string MppaUrl {
            get { return GetSettingValue<string>("MpaaUrl"); }
        }

        public string TermsUrl {
            get { return GetSettingValue<string>("TermsUrl"); }
        }

        public string RewardDisclaimerUrl {
            get { return GetSettingValue<string>("RewardDisclaimerUrl"); }
        }

        /// <summary>
        /// Converted by Convert.ChangeType under the current culture, so "40.5" reads as 40.5 where
        /// '.' is the decimal separator. A missing entry or text that won't parse yields 0.
        /// </summary>
        public float LanrovoLatitude1 {
            get { return GetSettingValue<float>("LanrovoLatitude1"); }
        }

        public float LanrovoLongitude1 {
            get { return GetSettingValue<float>("LanrovoLongitude1"); }
        }

        /// <summary>
        /// Falls back to 300 seconds (five minutes) both when the key is missing and when its text
        /// isn't an integer, such as "abc", because GetSettingValue catches the conversion error.
        /// </summary>
        public int HousekeepingDelaySeconds {
            get { return GetSettingValue<int>("HousekeepingDelaySeconds", DEFAULT_HOUSEKEEPING_DELAY_SECONDS); }
        }

        public string ConnectionsRewardShareUrl {
            get { return GetSettingValue<string>("ConnectionsRewardShareUrl"); }
        }

        public string ConnectionsBannerUrl {
            get { return GetSettingValue<string>("ConnectionsBannerUrl"); }
        }

        public int TouchIdExpireMinutes {
            get { return GetSettingValue<int>("TouchIdExpireMinutes", DEFAULT_TOUCH_ID_EXPIRE_MINUTES); }
        }

        public int ShowtimeCutoffMinutes {
            get { return GetSettingValue<int>("ShowtimeCutoffMinutes", DEFAULT_SHOWTIME_CUTOFF_MINUTES); }
        }

        public int VRShowtimeCutoffMinutes {
            get { return GetSettingValue<int>("VRShowtimeCutoffMinutes", DEFAULT_VRSHOWTIME_CUTOFF_MINUTES); }
        }

        public int CheckAvailabilityExpireMinutes {
            get { return GetSettingValue<int>("CheckAvailabilityExpireMinutes", DEFAULT_CHECK_AVAILABILTY_EXPIRE_MINUTES); }
        }

        /// <summary>
        /// Convert.ToBoolean accepts only "true" or "false" in any case, so a value like "1" or
        /// "yes" fails conversion and reads as false, exactly like a missing key.
        /// </summary>
        public bool ShowTax {
            get { return GetSettingValue<bool>("ShowTax"); }
        }

        public string AppTermsConditionsUrl {
            get { return GetSettingValue<string>("AppTermsConditionsUrl"); }
        }

        public DateTime? AppTermsConditionsLastModified {
            // The nullable overload returns null both when the entry is missing and when its text
            // can't be parsed, so callers can't tell those two cases apart.
            get { return GetSettingDateTimeValue("AppTermsConditionsLastModified"); }
        }

        public string PrivacyPolicyUrl {
            get { return GetSettingValue<string>("PrivacyPolicyUrl"); }
        }

        public DateTime? PrivacyPolicyLastModified {
            get { return GetSettingDateTimeValue("PrivacyPolicyLastModified"); }
        }

        public string OnlineCodeInstructionsEmailAndroidUrl {
            get { return GetSettingValue<string>("OnlineCodeInstructionsEmailAndroidUrl"); }
        }

        public string OnlineCodeInstructionsEmailiOSUrl {
            get { return GetSettingValue<string>("OnlineCodeInstructionsEmailiOSUrl"); }
        }

        /// <summary>
        /// Version strings are returned as raw text; no parsing or comparison happens here.
        /// </summary>
        public string MinimumIosAppVersion {
            get { return GetSettingValue<string>("MinimumIosAppVersion"); }
        }

        public string MinimumDroidAppVersion {
            get { return GetSettingValue<string>("MinimumDroidAppVersion"); }
        }

        public string LatestIosAppVersion {
            get { return GetSettingValue<string>("LatestIosAppVersion"); }
        }

        public string LatestDroidAppVersion {
            get { return GetSettingValue<string>("LatestDroidAppVersion"); }
        }

        public string GiftCardsMobileViewURL {
            get { return GetSettingValue<string>("GiftCardsMobileViewURL"); }
        }

        public string GiftCardsPurchaseURL {
            get { return GetSettingValue<string>("GiftCardsPurchaseURL"); }
        }

        public string SubscriptionsProgramName {
            // The default is given inline rather than as a DEFAULT_ constant, but it behaves the
            // same way.
            get { return GetSettingValue<string>("SubscriptionsProgramName", "Movie Club"); }
        }

        public string OverlayVideoUrl {
            get { return GetSettingValue<string>("OverlayVideoUrl"); }
        }

        public string ExceptionsLogger {
            get { return GetSettingValue<string>("ExceptionsLogger"); }
        }

        public string VRTermsUrl {
            get { return GetSettingValue<string>("VRTermsUrl"); }
        }

        public string WhatIsVoidUrl {
            get { return GetSettingValue<string>("WhatIsVoidUrl"); }
        }

        /// <summary>
        /// This is the max number of times the app should show the loyalty rebranding announcement to a user.
        /// </summary>
        public int LoyaltyRebrandingAnnouncementMaxViews {
            // A server value of 0 is returned as is; only a missing or non-integer entry falls
            // back to 30.
            get { return GetSettingValue<int>("LoyaltyRebrandingAnnouncementMaxViews", DEFAULT_LOYALTY_REBRANDING_ANNOUNCEMENT_MAX_VIEWS); }
        }

        public string PointExpirationDisplayStartDate {
            // This is returned as text, not as a DateTime; the caller has to parse either the
            // server value or the default.
            get { return GetSettingValue<string>("PointExpirationDisplayStartDate", DEFAULT_POINT_EXPIRATION_DISPLAY_START_DATE); }
        }

        public string GuestServiceOptionsUrl {
            get { return GetSettingValue<string>("GuestServiceOptionsUrl", DEFAULT_GUEST_SERVICE_OPTIONS_URL); }
        }

        public string DontSellMyPersonalInfoUrl {
            get { return GetSettingValue<string>("DontSellMyPersonalInfoUrl", DEFAULT_DONT_SELL_MY_PERSONAL_INFO_URL); }
        }

        public string RefundTicketsURL {
            get { return GetSettingValue<string>("RefundTicketsURL", DEFAULT_REFUND_TICKETS_URL); }
        }

        public string RefundTicketsWithConfirmationNumberURL {
            get { return GetSettingValue<string>("RefundTicketsWithConfirmationNumberURL", DEFAULT_REFUND_TICKETS_WITH_CONFIRMATION_NUMBER_URL); }
        }

        public string GiftCardBalanceURL {
            get { return GetSettingValue<string>("GiftCardBalanceURL", DEFAULT_GIFT_CARD_BALANCE_URL); }
        }

        public bool UseWebTicketSelector {
            get { return GetSettingValue<bool>("UseWebTicketSelector"); }
        }

        public bool ShowGiftCard {
            get { return GetSettingValue<bool>("ShowGiftCard"); }
        }

        public string CSPhoneNumber {
            // The server key is "CustomerServicePhoneNumber", not the property's name, and the
            // same holds for the vanity number below.
            get { return GetSettingValue<string>("CustomerServicePhoneNumber", DEFAULT_CS_PHONE_NUMBER); }
        }

        public string CSPhoneNumberVanity {
            get { return GetSettingValue<string>("CustomerServicePhoneNumberVanity", DEFAULT_CS_PHONE_NUMBER_VANITY); }
        }

        public string PrivateEventsURL {
            get { return GetSettingValue<string>("PrivateEventsURL", DEFAULT_PRIVATE_EVENTS_URL); }
        }

        public string MerchandiseURL {
            get { return GetSettingValue<string>("MerchandiseURL", DEFAULT_MERCHANDISE_URL); }
        }
        public int SpecialEventId {
            get { return GetSettingValue<int>("SpecialEventId", DEFAULT_SPECIAL_EVENT_ID); }
        }
        public int MovieRecommendationsTimeoutMilliseconds {
            get {
                // The default is 3000 ms, that is, three seconds.
                return GetSettingValue<int>("MovieRecommendationsTimeoutMilliseconds", DEFAULT_MOVIE_RECOMMENDATIONS_TIMEOUT_MILLISECONDS);
            }
        }

        public int TrendingMoviesTimeoutMilliseconds {
            get {
                return GetSettingValue<int>("TrendingMoviesTimeoutMilliseconds", DEFAULT_TRENDING_MOVIES_TIMEOUT_MILLISECONDS);
            }
        }

        public bool EnableDirectPause {
            get {
                return GetSettingValue<bool>("EnableDirectPause");
            }
        }

        public int PushTokenExpirationMinutes {
            get {
                // The default is 1440 minutes, that is, one day.
                return GetSettingValue<int>("PushTokenExpirationMinutes", DEFAULT_PUSH_TOKEN_EXPIRATION_MINUTES);
            }
        }

        /// <summary>
        /// This is a list of paths to ignore during display in the webview.  This should include all urls that contain functionality we don't
        /// want to expose to the user in any type of exposed web view and instead do not allow it to be displayed at all.
        /// </summary>
        public List<string> WebViewIgnorablePaths { get; private set; } = new List<string>();

        public bool ShowStoreCredit {
            get { return GetSettingValue<bool>("ShowStoreCredit"); }
        }

        public bool WatchListActive {
            get { return GetSettingValue<bool>("WatchListActive"); }
        }

        public bool EnableFacebookAPI {
            // This defaults to true, so the feature stays on unless the server sends a value that
            // converts to false.
            get { return GetSettingValue<bool>("EnableFacebookAPI", true); }
        }

        public bool EnableIterableAPI {
            get { return GetSettingValue<bool>("EnableIterableAPI", true); }
        }

        public string IterableApiUrl {
            get { return GetSettingValue<string>("IterableApiUrl", "https://api.iterable.com"); }
        }

        public string FacebookGraphUrl {
            get { return GetSettingValue<string>("FacebookGraphUrl", "https://graph.facebook.com"); }
        }

        public string PublicIpUrl {
            get { return GetSettingValue<string>("PublicIpUrl"); }
        }

        public bool EnableRecommendationEngine {
            get { return GetSettingValue<bool>("EnableRecommendationEngine"); }
        }

        public bool EnableTealiumSDK {
            get { return GetSettingValue<bool>("EnableTealiumSDK", true); }
        }

        public bool EnableRequestTrackingAuthorization {
            get { return GetSettingValue<bool>("EnableRequestTrackingAuthorization", true); }
        }

        public bool EnableShareShowTimes {
            get { return GetSettingValue<bool>("EnableShareShowTimes", DEFAULT_ENABLE_SHARE_SHOWTIMES); }
        }

        public bool EnableChangeMembership {
            get { return GetSettingValue<bool>("EnableChangeMembership"); }
        }

        public bool EnableSIAT {
            get { return GetSettingValue<bool>("EnableSIAT"); }
        }

        public bool EnableMFAEnrollmentAtSignIn {
            get {
                return GetSettingValue<bool>("EnableMFAEnrollmentAtSignIn", DEFAULT_ENABLE_MFA_ENROLLMENT_AT_SIGN_IN);
            }
        }

        public bool EnableEmbeddedVideoPlayer {
            get {
                return GetSettingValue<bool>("EnableEmbeddedVideoPlayer", DEFAULT_ENABLE_EMBEDDED_VIDEO_PLAYER);
            }
        }

        public bool EnableMobileRegistrationServiceCalls {
            get { return GetSettingValue<bool>("EnableMobileRegistrationServiceCalls"); }
        }

        public bool EnableCustomerClientCaching {
            get { return GetSettingValue<bool>("EnableCustomerClientCaching"); }
        }

        public bool EnableLoyaltyClientCaching {
            get { return GetSettingValue<bool>("EnableLoyaltyClientCaching"); }
        }

        public bool EnableSubscriptionsClientCaching {
            get { return GetSettingValue<bool>("EnableSubscriptionsClientCaching"); }
        }
        public bool EnableOptimizedCacheCalls {
            get { return GetSettingValue<bool>("EnableOptimizedCacheCalls"); }
        }


        public int RsaKeySize {
            get { return GetSettingValue<int>("RsaKeySize", DEFAULT_RSA_KEY_SIZE); }
        }

        public string RsaPublicKey {
            get { return GetSettingValue<string>("RsaPublicKey", DEFAULT_RSA_PUBLIC_KEY); }
        }

        public int NumberOfShowDatesToDisplay {
            // Falls back to 60 when the key is missing or not an integer.
            get { return GetSettingValue<int>("NumberOfShowDatesToDisplay", DEFAULT_NUM_OF_SHOWDATES_TO_DISPLAY); }
        }

        public string McpMoreInfoURL {
            // The key "MCPMoreInfoURL" differs in case from the property name; lookups ignore
            // case, so "McpMoreInfoUrl" on the server would match as well.
            get { return GetSettingValue<string>("MCPMoreInfoURL", DEFAULT_MCP_MORE_INFO_URL); }
        }

        public bool EnableMCP {
            get { return GetSettingValue<bool>("EnableMCP"); }
        }

        public int BreadcrumbingLevel {
            get { return GetSettingValue<int>("BreadcrumbingLevel", DEFAULT_BREADCRUMBING_LEVEL); }
        }

        public DateTime ShowMCPWelcome30DaysEffectiveDate {
            get {
                // The non-nullable overload returns the readonly default whenever the entry is
                // missing or unparsable, so this property never yields null.
                return GetSettingDateTimeValue("ShowMCPWelcome30DaysEffectiveDate", DEFAULT_SHOW_MCP_WELCOME_30_DAYS_DATE);
            }
        }

        public bool EnableUpsellSIATView {
            get { return GetSettingValue<bool>("EnableUpsellSIATView", DEFAULT_ENABLE_UPSELL_SIAT_VIEW); }
        }

        public bool EnableRewardProgressBarView {
            get { return GetSettingValue<bool>("EnableRewardProgressBarView", DEFAULT_ENABLE_REWARD_PROGRESS_BAR_VIEW); }
        }

        public bool EnableBulletinView {
            get { return GetSettingValue<bool>("EnableBulletinView", DEFAULT_ENABLE_BULLETIN_VIEW); }
        }

        public bool EnableTalvabexPlatinumGradientView {
            get { return GetSettingValue<bool>("EnableTalvabexPlatinumGradientView", DEFAULT_ENABLE_TALVABEX_PLATINUM_GRADIENT_VIEW); }
        }

        public bool EnableHomePagePromoAdsView {
            get { return GetSettingValue<bool>("EnableHomePagePromoAdsView", DEFAULT_ENABLE_HOME_PAGE_PROMO_ADS_VIEW); }
        }

        public bool EnableFeaturedMoviesView {
            get { return GetSettingValue<bool>("EnableFeaturedMoviesView", DEFAULT_ENABLE_FEATURED_MOVIES_VIEW); }
        }

        public bool EnableHomeWatchListView {
            get { return GetSettingValue<bool>("EnableHomeWatchListView", DEFAULT_ENABLE_HOME_WATCH_LIST_VIEW); }
        }

        public bool EnableGoNowView {
            get { return GetSettingValue<bool>("EnableGoNowView", DEFAULT_ENABLE_GO_NOW_VIEW); }
        }

        public bool EnableFeaturedRewardsScrollerView {
            get { return GetSettingValue<bool>("EnableFeaturedRewardsScrollerView", DEFAULT_ENABLE_FEATURED_REWARD_SCROLLER_VIEW); }
        }

        public bool EnableSeatSwap {
            get { return GetSettingValue<bool>("EnableSeatSwap"); }
        }

        public bool EnablePerformanceMonitoringDataCollection {
            get { return GetSettingValue<bool>("EnablePerformanceMonitoringDataCollection", DEFAULT_ENABLE_PERFORMANCE_MONITORING_DATA_COLLECTION); }
        }

        public bool EnableMFA_SMS {
            get { return GetSettingValue<bool>("EnableMFA_SMS"); }
        }

        public string MFAPhoneSMSHtmlText {
            get { return GetSettingValue<string>("MFAPhoneSMSHtmlText", DEFAULT_MFA_PHONE_SMS_HTML_TEXT); }
        }

        public bool EnableHotMovieView {
            get { return GetSettingValue<bool>("EnableHotMovieView", DEFAULT_ENABLE_HOT_MOVIE_VIEW); }
        }

        public bool EnableRefundWebView {
            get { return GetSettingValue<bool>("EnableRefundWebView", DEFAULT_ENABLE_REFUND_WEBVIEW); }
        }

        public bool EnableValidCookiesCheck {
            get { return GetSettingValue<bool>("EnableValidCookiesCheck", DEFAULT_ENABLE_VALID_COOKIES_CHECK); }
        }

        public string SMSOptBackInText {
            get { return GetSettingValue<string>("SMSOptBackInText", DEFAULT_SMS_OPT_BACK_IN_TEXT); }
        }

        public int StaleGoNowShowtimeMinutes {
            // A missing or non-integer entry gives 10 minutes.
            get { return GetSettingValue<int>("StaleGoNowShowtimeMinutes", 10); }
        }

        public bool EnableInAppMessaging {
            get { return GetSettingValue<bool>("EnableInAppMessaging", false); }
        }

        public int InAppMessagePollingDelayMinutes {
            get { return GetSettingValue<int>("InAppMessagePollingDelayMinutes", DEFAULT_INAPP_MESSAGE_POLLING_DELAY_MINUTES); }
        }

        public bool EnableRecommendedMovies {
            get { return GetSettingValue<bool>("EnableRecommendedMovies", false); }
        }

        public bool EnableGeofenceMonitoring {
            get { return GetSettingValue<bool>("EnableGeofenceMonitoring", DEFAULT_ENABLE_GEOFENCE_MONITORING); }
        }

        public int GeofenceShowtimeWindowMinutes {
            get { return GetSettingValue<int>("GeofenceShowtimeWindowMinutes", DEFAULT_GEOFENCE_SHOWTIME_WINDOW_MINUTE); }
        }

        public int GeoFenceRadiusMeters {
            get { return GetSettingValue<int>("GeoFenceRadiusMeters", DEFAULT_GEOFENCE_REGION_RADIUS_METERS); }
        }

        public string DigitalFestivalBadgesPath
        {
            get { return GetSettingValue<string>("DigitalFestivalBadgesPath", DEFAULT_DIGITAL_FESTIVAL_BADGES_PATH); }
        }

        public bool EnableDigitalFestivalPasses
        {
            get { return GetSettingValue<bool>("EnableDigitalFestivalPasses", DEFAULT_ENABLE_DIGITAL_FESTIVAL_BADGES); }
        }

        public bool ShowAldevikAdView {
            get { return GetSettingValue<bool>("ShowAldevikAdView", DEFAULT_SHOW_ALDEVIK_AD_VIEW); }
        }

        public bool EnableTierProgressWebView {
            get { return GetSettingValue<bool>("EnableTierProgressWebView", false); }
        }

        /// <summary>
        /// Minutes CineMode must stay on to earn its reward.
        /// </summary>
        public int CineModeRewardTime {
            // A missing or non-integer entry gives 30.
            get { return GetSettingValue<int>("CineModeRewardTime", 30); }
        }

        /// <summary>
        /// A reward description that CineMode does not show.
        /// </summary>
        public string CineModeDescriptionBlackList {
            // A missing entry yields null rather than an empty string.
            get { return GetSettingValue<string>("CineModeDescriptionBlackList"); }
        }

        public string TierProgressWebViewURL {
            get { return GetSettingValue<string>("TierProgressWebViewURL", DEFAULT_TIER_PROGRESS_WEBVIEW_URL); }
        }

        public bool EnableNearestTheaterLookupForDeviceLocation {
            get { return GetSettingValue<bool>("EnableNearestTheaterLookupForDeviceLocation", false); }
        }

        /// <summary>
        /// Internal, so instances can only be created inside this assembly.
        /// </summary>
        internal MobileSettings(ITalvabexTracer tracer)
        {
            _tracer = tracer;
            // Until the first Update call, every getter reads this freshly built ConfigSettings,
            // which is why the defaults above matter before any download.
            _settings = new ConfigSettings();
        }

        /// <summary>
        /// This is the shared lookup behind almost every property. It finds the entry, converts its
        /// text to T, and returns defaultValue when the entry is absent or conversion throws. When
        /// no default is passed, T's default is used: false, 0 or null.
        /// </summary>
        private T GetSettingValue<T>(string settingName, T defaultValue = default)
        {
            // Both names are upper-cased before comparing, so "showtax" matches "ShowTax". Find
            // returns the first match, so if names repeat, the earliest entry wins.
            var setting = _settings.Settings.Find(s => s.Name.ToUpper() == settingName.ToUpper());

            // A missing key and a failed conversion end the same way, so callers never see an
            // exception from a getter.
            if (setting == null)
                return defaultValue;

            try
            {
                // For T = string the text comes back unchanged. If the stored value is null,
                // ChangeType returns null for string rather than the default, while for int or
                // bool it throws and the default is returned.
                return (T)Convert.ChangeType(setting.Value, typeof(T));
            }
            catch(Exception)
            {
                // parse errors on the back end shouldn't cause a crash in the front-end.  Just use the default value
                return defaultValue;
            }
        }

        /// <summary>
        /// Used for optional dates. It returns null instead of a default so callers can tell that
        /// no usable date was set.
        /// </summary>
        private DateTime? GetSettingDateTimeValue(string settingName)
        {
            ConfigSetting setting = _settings.Settings.Find(s => s.Name.ToUpper() == settingName.ToUpper());

            // DateTime.TryParse reads the text under the current culture; text it can't read fails
            // quietly here instead of throwing.
            if (setting != null && DateTime.TryParse(setting.Value, out DateTime value))
            {
                return value;
            }

            return null;
        }

        /// <summary>
        /// This is the same search and parse as the nullable overload, but a caller-supplied
        /// DateTime replaces null as the fallback.
        /// </summary>
        private DateTime GetSettingDateTimeValue(string settingName, DateTime defaultDateTime)
        {
            ConfigSetting setting = _settings.Settings.Find(s => s.Name.ToUpper() == settingName.ToUpper());

            if (setting != null && DateTime.TryParse(setting.Value, out DateTime value))
            {
                return value;
            }

            return defaultDateTime;
        }

        /// <summary>
        /// Replaces the whole configuration with newSettings and notifies listeners of each
        /// difference. Changes are collected first, the new set is installed second and events are
        /// raised third, so no handler runs while _settings still holds the old set.
        /// </summary>
        public void Update(ConfigSettings newSettings)
        {
            // Collecting changes before raising any event keeps the comparison against the old set
            // complete even if handlers read properties.
            List<MobileSettingChangedArgs> changes = new List<MobileSettingChangedArgs>();

            foreach (var setting in newSettings.Settings)
            {
                // Matching ignores case here, so a server entry whose name changes only in case
                // counts as the same setting and is compared by value.
                var currentSetting = _settings.Settings.Find(s => s.Name.ToUpper() == setting.Name.ToUpper());
                if (currentSetting == null) // new setting on download
                {
                    // A setting that is new in this download is reported with NewValue only.
                    changes.Add(new MobileSettingChangedArgs { SettingName = setting.Name, NewValue = setting.Value });
                }
                else if (currentSetting.Value != setting.Value) // setting changed
                {
                    // Values are compared as strings with !=, which is ordinal, so "True" to
                    // "true" counts as a change even though both convert to the same bool.
                    changes.Add(new MobileSettingChangedArgs { SettingName = setting.Name, OldValue = currentSetting.Value, NewValue = setting.Value });
                }
            }

            // find all removed
            foreach (var setting in _settings.Settings.FindAll(s => newSettings.Settings.FirstOrDefault(x => x.Name == s.Name) == null))
            {
                // Entries that have no counterpart in the incoming set are reported with OldValue
                // only.
                changes.Add(new MobileSettingChangedArgs { SettingName = setting.Name, OldValue = setting.Value });
            }

            // Swapping the reference before raising events means every property read from a
            // handler already returns the new value.
            _settings = newSettings;

            foreach (var setting in changes)
            {
                // Quotes around the values make empty and missing values visible in the log, since
                // an unassigned OldValue or NewValue prints as "".
                _tracer.TraceDebug("MobileApp", $"Setting {setting.SettingName} changed, Old Value \"{setting.OldValue}\", New Value \"{setting.NewValue}\"");

                    // The null-conditional call makes an update with no subscribers a no-op. An
                    // exception thrown by a handler leaves Update, so later events and the path
                    // rebuild below would not run.
                    SettingChanged?.Invoke(this, setting);
            }

            // The ?? covers an entry that exists but holds null, because GetSettingValue returns
            // that null for strings instead of the default.
            var webViewIgnorablePaths = GetSettingValue<string>("WebViewIgnorablePaths", DEFAULT_WEBVIEW_IGNORABLE_PATHS_STR) ?? DEFAULT_WEBVIEW_IGNORABLE_PATHS_STR;
            // The list is rebuilt on every Update and stays empty before the first one. Splitting
            // "/a|/b" gives two entries, "/a" and "/b". Because this runs after all events, a
            // handler still sees the previous list.
            WebViewIgnorablePaths = webViewIgnorablePaths.Split('|').ToList();
        }
    }
}
