/*
 * Defines a fixed catalogue of AppEnvironment objects. Each one bundles a service and web base
 * address, release and XTC flags, and the keys and environment values passed to analytics,
 * Iterable, Facebook, Aldevik and Tealium. The constants at the top supply most of those keys, and
 * each environment is built from them in a static field initializer. Items gathers seven of the
 * nine environments into an ordered list, while the other two exist only as named fields. Nothing
 * here chooses the active environment, so callers read a field directly or pick an entry from
 * Items.
 */
using System.Collections.Generic;
using Xamarin.Essentials;

namespace Lanrovo.Mobile.Forms
{
	/// <summary>
	/// Has no instance state, because every member is static or const. The environments are
	/// therefore created once, when the class is first used, and the same objects are shared by
	/// every caller. In every entry AutomationId holds the same text as Name, so renaming an
	/// environment changes both values.
	/// </summary>
	public class AppEnvironments
    {
        /// Analytics
        public const string ProdAnalyticsTrackingId = "<prod-analytics-tracking-id>"; // Google Analytics Tracking ID for Production mode
        public const int ProdAnalyticsDispatchInterval = 20;           // dispatch after 20 seconds in Production mode
        public const string TestAnalyticsTrackingId = "<test-analytics-tracking-id>"; // Analytics Tracking for everything else
        public const int TestAnalyticsDispatchInterval = 5;           // dispatch after 5 seconds in Test mode

        /// MS Crash Logs
        public const string ProdMsAppCenterKeyIos = "<prod-appcenter-key-ios>";
        public const string ProdMsAppCenterKeyAndroid = "<prod-appcenter-key-android>";
        public const string TestMsAppCenterKeyIos = "<test-appcenter-key-ios>";
        public const string TestMsAppCenterKeyAndroid = "<test-appcenter-key-android>";

        /// Aldevik
        public const string DevAldevikSDKAccountId = "<aldevik-account-id>";
        public const string QAAldevikSDKAccountId = "<aldevik-account-id>";
        public const string ProdAldevikSDKAccountId = "<aldevik-account-id>";
        /// <summary>
        /// ProductionTest, ProductionTLSTest, ProductionXTC and Development read this constant, but
        /// QA1 to QA4 write the same text as a literal. Changing this value alone therefore leaves
        /// the four QA sites on the old view name.
        /// </summary>
        public const string TestAldevikViewName = "LanrovoTest";
        /// <summary>
        /// Read only by ProductionRelease.
        /// </summary>
        public const string ProdAldevikViewName = "LanrovoProd";

        /// Iterable
        public const string ProdIterableKey = "<prod-iterable-key>";
        public const string QAIterableKey = "<qa-iterable-key>";
        /// <summary>
        /// DevIterableKey is read only by Development; every other non-release environment takes
        /// QAIterableKey.
        /// </summary>
        public const string DevIterableKey = "<dev-iterable-key>";

        /// Facebook
        public const string ProdFacebookAppId = "<prod-facebook-app-id>";
        public const string ProdFacebookKey = "<prod-facebook-key>";
        /// <summary>
        /// The QA Facebook pair goes to every non-release environment except Development, which
        /// takes the Dev pair.
        /// </summary>
        public const string QAFacebookAppId = "<test-facebook-app-id>";
        public const string QAFacebookKey = "<test-facebook-key>";
        public const string DevFacebookAppId = "<test-facebook-app-id>";
        public const string DevFacebookKey = "<test-facebook-key>";

        /// Tealium Analytics
        public const Tealium.Environment ProdTealiumEnvironment = Tealium.Environment.Prod;
        public const Tealium.Environment QATealiumEnvironment = Tealium.Environment.QA;
        public const Tealium.Environment DevTealiumEnvironment = Tealium.Environment.Dev;

        /// <summary>
        /// This is the only environment with IsReleaseMode true and the only one that uses the Prod
        /// analytics, Iterable, Facebook, Aldevik view and Tealium values. Any field added to
        /// AppEnvironment needs its production value set here.
        /// </summary>
        public static readonly AppEnvironment ProductionRelease = new AppEnvironment
        {
            Name = "Production (Release)",
            AutomationId = "Production (Release)",
            BaseServiceUrl = "https://mobile.app.example",
            BaseWebUrl = "https://www.app.example",
            IsReleaseMode = true,
            IsXtcMode = false,
            AnalyticsTrackingId = ProdAnalyticsTrackingId,
            AnalysticsDispatchInterval = ProdAnalyticsDispatchInterval,
            IterableKey = ProdIterableKey,
            FacebookAppId = ProdFacebookAppId,
            FacebookKey = ProdFacebookKey,
            AldevikSDKAccountId = ProdAldevikSDKAccountId,
            AldevikSDKViewName = ProdAldevikViewName,
            TealiumEnvironment = ProdTealiumEnvironment,
        };

        /// <summary>
        /// This uses the same live service and web addresses as ProductionRelease, but with release
        /// mode off and the test keys for analytics, Iterable, Facebook, Aldevik and Tealium. Traffic
        /// against live servers is therefore reported to the test accounts.
        /// </summary>
        public static readonly AppEnvironment ProductionTest = new AppEnvironment
        {
            Name = "Production (Test)",
            AutomationId = "Production (Test)",
            BaseServiceUrl = "https://mobile.app.example",
            BaseWebUrl = "https://www.app.example",
            IsReleaseMode = false,
            IsXtcMode = false,
            AnalyticsTrackingId = TestAnalyticsTrackingId,
            AnalysticsDispatchInterval = TestAnalyticsDispatchInterval,
			IterableKey = QAIterableKey,
            FacebookAppId = QAFacebookAppId,
            FacebookKey = QAFacebookKey,
            AldevikSDKAccountId = QAAldevikSDKAccountId,
            AldevikSDKViewName = TestAldevikViewName,
            TealiumEnvironment = QATealiumEnvironment,
        };

        /// <summary>
        /// Points both the service and the web base at a single host that differs from the other
        /// production entries. It carries the same test keys as ProductionTest. It is not listed in
        /// Items, so only code that names this field directly reaches it.
        /// </summary>
        public static readonly AppEnvironment ProductionTLSTest = new AppEnvironment
        {
            Name = "Production (TLS 1.2 Test)",
            AutomationId = "Production (TLS 1.2 Test)",
            BaseServiceUrl = "https://media.app.example",
            BaseWebUrl = "https://media.app.example",
            IsReleaseMode = false,
            IsXtcMode = false,
            AnalyticsTrackingId = TestAnalyticsTrackingId,
            AnalysticsDispatchInterval = TestAnalyticsDispatchInterval,
            IterableKey = QAIterableKey,
            FacebookAppId = QAFacebookAppId,
            FacebookKey = QAFacebookKey,
            AldevikSDKAccountId = QAAldevikSDKAccountId,
            AldevikSDKViewName = TestAldevikViewName,
            TealiumEnvironment = QATealiumEnvironment,
        };


        /// <summary>
        /// Matches ProductionTest in every value except Name, AutomationId and IsXtcMode, which is
        /// true here and false in every other environment. Like ProductionTLSTest, it is not part
        /// of Items.
        /// </summary>
        public static readonly AppEnvironment ProductionXTC = new AppEnvironment
        {
            Name = "Production (XTC)",
            AutomationId = "Production (XTC)",
            BaseServiceUrl = "https://mobile.app.example",
            BaseWebUrl = "https://www.app.example",
            IsReleaseMode = false,
            IsXtcMode = true,
            AnalyticsTrackingId = TestAnalyticsTrackingId,
            AnalysticsDispatchInterval = TestAnalyticsDispatchInterval,
            IterableKey = QAIterableKey,
            FacebookAppId = QAFacebookAppId,
            FacebookKey = QAFacebookKey,
            AldevikSDKAccountId = QAAldevikSDKAccountId,
			AldevikSDKViewName = TestAldevikViewName,
            TealiumEnvironment = QATealiumEnvironment,
        };

        /// <summary>
        /// This uses the Dev Iterable, Facebook and Tealium values, but the QA Aldevik account and the
        /// test Aldevik view.
        /// </summary>
        public static readonly AppEnvironment Development = new AppEnvironment
        {
            Name = "Development",
            AutomationId = "Development",
            BaseServiceUrl = "http://devserver01.corp.example",
            BaseWebUrl = "http://devserver01.corp.example",
            IsReleaseMode = false,
            IsXtcMode = false,
            AnalyticsTrackingId = TestAnalyticsTrackingId,
            AnalysticsDispatchInterval = TestAnalyticsDispatchInterval,
            IterableKey = DevIterableKey,
            FacebookAppId = DevFacebookAppId,
            FacebookKey = DevFacebookKey,
            AldevikSDKAccountId = QAAldevikSDKAccountId,
            AldevikSDKViewName = TestAldevikViewName,
            TealiumEnvironment = DevTealiumEnvironment,
        };

        /// <summary>
        /// QA1 to QA4 share every key and Tealium value with ProductionTest, and they differ from
        /// it only in name and base addresses. Each of them sets AldevikSDKViewName with a literal
        /// instead of TestAldevikViewName.
        /// </summary>
        public static readonly AppEnvironment QA1 = new AppEnvironment
        {
            Name = "QA Site A - Dev Repo",
            AutomationId = "QA Site A - Dev Repo",
            BaseServiceUrl = "http://qasitea.corp.example",
            BaseWebUrl = "http://qasitea.corp.example",
            IsReleaseMode = false,
            IsXtcMode = false,
            AnalyticsTrackingId = TestAnalyticsTrackingId,
            AnalysticsDispatchInterval = TestAnalyticsDispatchInterval,
            IterableKey = QAIterableKey,
            FacebookAppId = QAFacebookAppId,
            FacebookKey = QAFacebookKey,
            AldevikSDKAccountId = QAAldevikSDKAccountId,
            AldevikSDKViewName = "LanrovoTest",
            TealiumEnvironment = QATealiumEnvironment,
        };

        /// <summary>
        /// Uses the same keys as QA1 but points at a separate QA host, using the same scheme for
        /// both the service and the web address.
        /// </summary>
        public static readonly AppEnvironment QA2 = new AppEnvironment
        {
            Name = "QA Site B - Master Repo",
            AutomationId = "QA Site B - Master Repo",
            BaseServiceUrl = "http://qasiteb.corp.example",
            BaseWebUrl = "http://qasiteb.corp.example",
            IsReleaseMode = false,
            IsXtcMode = false,
            AnalyticsTrackingId = TestAnalyticsTrackingId,
            AnalysticsDispatchInterval = TestAnalyticsDispatchInterval,
            IterableKey = QAIterableKey,
            FacebookAppId = QAFacebookAppId,
            FacebookKey = QAFacebookKey,
            AldevikSDKAccountId = QAAldevikSDKAccountId,
            AldevikSDKViewName = "LanrovoTest",
            TealiumEnvironment = QATealiumEnvironment,
        };

        /// <summary>
        /// Uses the same keys as QA1 and QA2; only Name, AutomationId and the host change.
        /// </summary>
        public static readonly AppEnvironment QA3 = new AppEnvironment
        {
            Name = "QA Site D - Umbraco Update",
            AutomationId = "QA Site D - Umbraco Update",
            BaseServiceUrl = "http://qasited.corp.example",
            BaseWebUrl = "http://qasited.corp.example",
            IsReleaseMode = false,
            IsXtcMode = false,
            AnalyticsTrackingId = TestAnalyticsTrackingId,
            AnalysticsDispatchInterval = TestAnalyticsDispatchInterval,
            IterableKey = QAIterableKey,
            FacebookAppId = QAFacebookAppId,
            FacebookKey = QAFacebookKey,
            AldevikSDKAccountId = QAAldevikSDKAccountId,
            AldevikSDKViewName = "LanrovoTest",
            TealiumEnvironment = QATealiumEnvironment,
        };

        /// <summary>
        /// Uses the same host as QA1 but over https. Together the two entries let that site be
        /// reached with either scheme, and because they are separate items they can be chosen
        /// independently.
        /// </summary>
        public static readonly AppEnvironment QA4 = new AppEnvironment
        {
            Name = "QA Site A - Using HTTPS",
            AutomationId = "QA Site A - Using HTTPS",
            BaseServiceUrl = "https://qasitea.corp.example",
            BaseWebUrl = "https://qasitea.corp.example",
            IsReleaseMode = false,
            IsXtcMode = false,
            AnalyticsTrackingId = TestAnalyticsTrackingId,
            AnalysticsDispatchInterval = TestAnalyticsDispatchInterval,
            IterableKey = QAIterableKey,
            FacebookAppId = QAFacebookAppId,
            FacebookKey = QAFacebookKey,
            AldevikSDKAccountId = QAAldevikSDKAccountId,
            AldevikSDKViewName = "LanrovoTest",
            TealiumEnvironment = QATealiumEnvironment,
        };

		/// <summary>
		/// Static field initializers run in textual order, so this list must stay below every field
		/// it names; declared above them, it would capture null entries. Callers see the entries in
		/// the order given here, so Items[0] is Development and Items[6] is ProductionRelease. The
		/// field is not readonly, so code elsewhere can replace the list or edit its entries at run
		/// time.
		/// </summary>
		public static List<AppEnvironment> Items = new List<AppEnvironment>
        {
            Development,
            QA1,
            QA2,
            QA3,
            QA4,
            ProductionTest,
            ProductionRelease
        };
    }
}
