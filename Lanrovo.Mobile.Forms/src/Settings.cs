/*
 * Stores user and app flags in the device preference store through Xamarin.Essentials Preferences,
 * with one static property per key. Every getter reads the store directly and falls back to a
 * default when the key has never been written, and every setter writes straight back, so nothing
 * is cached here and a write is seen by the next read anywhere in the app. The stored key strings
 * are what tie saved values to these properties, so changing a key constant makes previously saved
 * values unreachable and the property reverts to its default. DarkThemeOn and
 * LastTimeMorePageSelected can also report "not set" as null.
 */
using System;
using Xamarin.Essentials;

namespace Lanrovo.Mobile.Forms
{
    public static class Settings
    {
        private const string DarkThemeOnKey = "DarkThemeOn";
        private const bool DarkThemeOnDefault = false;

        private const string DisplayedConnectionsIntroKey = "DisplayedConnectionsIntro";
        private const bool DisplayedConnectionsIntroDefault = false;

        private const string DontShowConnectionsRedeemInstrKey = "DontShowConnectionsRedeemInstr";
        private const bool DontShowConnectionsRedeemInstrDefault = false;

        private const string FirstLaunchKey = "firstlaunch"; //long standing key legacy name (4.3.5 and previous)
        /// <summary>
        /// Defaults to true, so a fresh install with nothing stored reads as a first launch until
        /// something writes false.
        /// </summary>
        private const bool FirstLaunchDefault = true;

        private const string LastLoginKey = "lastlogindt"; //long standing key legacy name (4.3.5 and previous)

        /// <summary>
        /// Prefix for the dotted keys built below, for example "MovieClubSettings.NeverShowAgain".
        /// </summary>
        private const string MOVIE_CLUB_SETTINGS = "MovieClubSettings";
        private const string LastShowDateKey = MOVIE_CLUB_SETTINGS + ".LastShownDate";
        private const string LastShownDateDefault = null;

        private const string NeverShowAgainKey = MOVIE_CLUB_SETTINGS + ".NeverShowAgain";
        private const bool NeverShowAgainDefault = false;

        private const string LoyaltyRebrandingAnnouncementViewedCountKey = "LoyaltyRebrandingAnnouncementViewedCount";
        private const int LoyaltyRebrandingAnnouncementViewedCountDefault = 0;

        /// <summary>
        /// nameof makes the stored key the constant's own name, "NotificationsAllowedKey", so
        /// renaming this constant also changes the key on disk and loses the saved value.
        /// </summary>
        private const string NotificationsAllowedKey = nameof(NotificationsAllowedKey);


        private const string TalvabexPushTokenKey = nameof(TalvabexPushTokenKey);
        private const string TalvabexPushTokenDefault = "";

        private const string LastTimeTalvabexPushTokenSetKey = nameof(LastTimeTalvabexPushTokenSetKey);

        private const string HasUserDeniedRemoteNotificationsKey = nameof(HasUserDeniedRemoteNotificationsKey);
        private const bool HasUserDeniedRemoteNotificationsDefault = false;

        private const string LastTimeMorePageSelectedKey = nameof(LastTimeMorePageSelectedKey);


        private const string UseBiometricsKey = "usebiometrics";
        private const bool UseBiometricsDefault = false;

        private const string LastBiometricVerificationKey = nameof(LastBiometricVerificationKey);
        /// <summary>
        /// DateTime.MinValue stands for "never verified", so any elapsed-time check against now
        /// treats that state as arbitrarily old.
        /// </summary>
        private static readonly DateTime LastBiometricVerificationDefault = DateTime.MinValue;

        private const string CalendarExternalIDKey = nameof(CalendarExternalIDKey);
        private const string CalendarExternalIDDefault = "";

        private const string LastConfirmAvailabiltyKey = nameof(LastConfirmAvailabiltyKey);
        private static readonly DateTime LastConfirmAvailabiltyCheckDefault = DateTime.MinValue;

        private const string HasDataTrackingEverBeenDeniedKey = nameof(HasDataTrackingEverBeenDeniedKey);
        private const bool HasDataTrackingEverBeenDeniedDefault = false;

        private const string ShowFuturePushNotificationPromptsKey = nameof(ShowFuturePushNotificationPromptsKey);
        private const bool ShowFuturePushNotificationPromptsKeyDefault = true;

        private const string HasShownWelcomeToMCPlatiniumPopUpKey = nameof(HasShownWelcomeToMCPlatiniumPopUpKey);
        private const bool HasShownWelcomeToMCPlatiniumPopUpDefault = false;

        private const string ShownWelcomeToMCPPanelKey = nameof(ShownWelcomeToMCPPanelKey);
        /// <summary>
        /// Unlike most flags here, this one defaults to true, so an install with nothing stored
        /// reads as the panel already shown.
        /// </summary>
        private const bool ShownWelcomeToMCPPanelKeyDefault = true;

        private const string EnableTraceFilesKey = nameof(EnableTraceFilesKey);
        private const bool EnableTraceFilesDefault = false;

        public static bool? DarkThemeOn
        {
            // The ContainsKey check lets the getter return null when no theme was ever chosen, so
            // "never chosen" stays distinct from an explicit false. The false default passed to
            // Get is therefore reached only if the key is removed between the two calls.
            get => Preferences.ContainsKey(DarkThemeOnKey) ? Preferences.Get(DarkThemeOnKey, DarkThemeOnDefault) : default(bool?);
            set
            {
                // Assigning null removes the key rather than storing false, so the getter goes
                // back to returning null.
                if(value != null)
                    Preferences.Set(DarkThemeOnKey, value.Value);
                else
                    Preferences.Remove(DarkThemeOnKey);
            }
        }

        public static bool DisplayedConnectionsIntro
        {
            get => Preferences.Get(DisplayedConnectionsIntroKey, DisplayedConnectionsIntroDefault);
            set => Preferences.Set(DisplayedConnectionsIntroKey, value);
        }

        public static bool DontShowConnectionsRedeemInstr
        {
            get => Preferences.Get(DontShowConnectionsRedeemInstrKey, DontShowConnectionsRedeemInstrDefault);
            set => Preferences.Set(DontShowConnectionsRedeemInstrKey, value);
        }

        public static bool FirstLaunch
        {
            get => Preferences.Get(FirstLaunchKey, FirstLaunchDefault);
            set => Preferences.Set(FirstLaunchKey, value);
        }

        public static DateTime LastLoginUTC
        {
            // The fallback is computed at each read as 20 years before the current UTC time, so a
            // missing value always looks like a very old login rather than a fixed date.
            get => Preferences.Get(LastLoginKey, DateTime.UtcNow.AddYears(-20));
            set => Preferences.Set(LastLoginKey, value);
        }

        public static bool NeverShowAgain
        {
            get => Preferences.Get(NeverShowAgainKey, NeverShowAgainDefault);
            set => Preferences.Set(NeverShowAgainKey, value);
        }

        public static DateTime MC_OverlayLastShownDate
        {
            // Same moving fallback as LastLoginUTC, so an overlay never shown reads as shown 20
            // years before the moment of the read.
            get => Preferences.Get(LastShowDateKey, DateTime.UtcNow.AddYears(-20));
            set => Preferences.Set(LastShowDateKey, value);
        }

        public static int LoyaltyRebrandingAnnouncementViewedCount
        {
            get => Preferences.Get(LoyaltyRebrandingAnnouncementViewedCountKey, LoyaltyRebrandingAnnouncementViewedCountDefault);
            set => Preferences.Set(LoyaltyRebrandingAnnouncementViewedCountKey, value);
        }

        public static bool NotificationsAllowed { get => Preferences.Get(NotificationsAllowedKey, false); set => Preferences.Set(NotificationsAllowedKey, value); }

        public static string TalvabexPushToken
        {
            get => Preferences.Get(TalvabexPushTokenKey, TalvabexPushTokenDefault);
            set
            {
                // The token is written first and then stamped with local time. Any assignment
                // refreshes the stamp, even one that repeats the same token or stores an empty
                // string.
                Preferences.Set(TalvabexPushTokenKey, value);
                LastTimeTalvabexPushTokenSet = DateTime.Now;
            }
        }

        public static string CalendarExternalID { get => Preferences.Get(CalendarExternalIDKey, CalendarExternalIDDefault); set => Preferences.Set(CalendarExternalIDKey, value); }

        public static DateTime LastTimeTalvabexPushTokenSet
        {
            // DateTime.MinValue comes back when no token has ever been assigned through
            // TalvabexPushToken.
            get => Preferences.Get(LastTimeTalvabexPushTokenSetKey, DateTime.MinValue);
            // The timestamp is written only through the TalvabexPushToken setter, which keeps it
            // paired with the token.
            private set => Preferences.Set(LastTimeTalvabexPushTokenSetKey, value);
            //'private' so that way we don't accidentally touch this when setting Push Token
        }

        public static bool HasUserDeniedRemoteNotifications
        {
            get => Preferences.Get(HasUserDeniedRemoteNotificationsKey, HasUserDeniedRemoteNotificationsDefault);
            set => Preferences.Set(HasUserDeniedRemoteNotificationsKey, value);
        }
        public static DateTime? LastTimeMorePageSelected
        {
            get
            {
                // The value is kept as a string so that an empty string can mean "not set". Both a
                // missing key and an empty string give null instead of reaching DateTime.Parse.
                string dateTime = Preferences.Get(LastTimeMorePageSelectedKey, string.Empty);
                return string.IsNullOrEmpty(dateTime) ?
                    default(DateTime?) :
                    DateTime.Parse(dateTime);
            }
            // The "s" pattern writes yyyy-MM-ddTHH:mm:ss with no fraction and no offset, so
            // 14:05:09.750 is stored as ...T14:05:09 and DateTime.Parse reads it back with Kind
            // Unspecified. Assigning null stores an empty string rather than removing the key.
            set => Preferences.Set(LastTimeMorePageSelectedKey,
                value.HasValue ?
                    value.Value.ToString("s") :
                    string.Empty);
        }
        /// <summary>
        /// This key is a lowercase literal rather than a nameof name, so the stored string is
        /// exactly "usebiometrics".
        /// </summary>
        public static bool UseBiometrics { get => Preferences.Get(UseBiometricsKey, UseBiometricsDefault); set => Preferences.Set(UseBiometricsKey, value); }
        public static DateTime LastBiometricVerification
        {
            get => Preferences.Get(LastBiometricVerificationKey, LastBiometricVerificationDefault);
            set => Preferences.Set(LastBiometricVerificationKey, value);
        }

        /// <summary>
        /// DateTime.MinValue means no availability check has been recorded yet.
        /// </summary>
        public static DateTime LastConfirmAvailabiltyCheck
        {
            get => Preferences.Get(LastConfirmAvailabiltyKey, LastConfirmAvailabiltyCheckDefault);
            set => Preferences.Set(LastConfirmAvailabiltyKey, value);
        }

        public static bool HasDataTrackingEverBeenDenied
        {
            get => Preferences.Get(HasDataTrackingEverBeenDeniedKey, HasDataTrackingEverBeenDeniedDefault);
            set => Preferences.Set(HasDataTrackingEverBeenDeniedKey, value);
        }

        public static bool ShowFuturePushNotificationPrompts
        {
            get => Preferences.Get(ShowFuturePushNotificationPromptsKey, ShowFuturePushNotificationPromptsKeyDefault);
            set => Preferences.Set(ShowFuturePushNotificationPromptsKey, value);
        }

        public static bool HasShownWelcomeToMCPlatiniumPopUp
        {
            get => Preferences.Get(HasShownWelcomeToMCPlatiniumPopUpKey, HasShownWelcomeToMCPlatiniumPopUpDefault);
            set => Preferences.Set(HasShownWelcomeToMCPlatiniumPopUpKey, value);
        }

        public static bool ShownWelcomeToMCPPanel
        {
            get => Preferences.Get(ShownWelcomeToMCPPanelKey, ShownWelcomeToMCPPanelKeyDefault);
            set => Preferences.Set(ShownWelcomeToMCPPanelKey, value);
        }

        public static bool EnableTraceFiles
        {
            get => Preferences.Get(EnableTraceFilesKey, EnableTraceFilesDefault);
            set => Preferences.Set(EnableTraceFilesKey, value);
        }
    }
}
