using Tealium;



namespace Lanrovo.Mobile.Forms
{
    /// <summary>
    /// Controls the behavior and data of the app based on the provided environment.
    /// </summary>
    public class AppEnvironment
    {
        /// <summary>
        /// Name of this instance (i.e. QA, QA-2). This value is only used to identify what environment
        /// the app is using.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Base URL of all the Lanrovo services. All webservices should have the same base URL.
        /// Expects the environment's base address ending in /api.
        /// </summary>
        public string BaseServiceUrl { get; set; }

        /// <summary>
        /// Base URL for web browser page request.
        /// </summary>
        public string BaseWebUrl { get; set; }

        /// <summary>
        /// Determines trimming and obfuscation during linking.
        /// </summary>
        public bool IsReleaseMode { get; set; } = false;

        /// <summary>
        /// Determines whether or not this instance will show the XTC connections intro page.
        /// </summary>
        public bool IsXtcMode { get; set; } = false;

        /// <summary>
        /// Tracking Id used for analytics.
        /// </summary>
        public string AnalyticsTrackingId { get; set; }

        /// <summary>
        /// Seconds before dispatching the analytic hits for UX performance.
        /// </summary>
        public int AnalysticsDispatchInterval { get; set; }

        /// <summary>
        /// Unique key used for this instance of the Iterable SDK.
        /// </summary>
        public string IterableKey { get; set; }

        /// <summary>
        /// Unique key used for this instance of the Facebook SDK.
        /// </summary>
        public string FacebookAppId { get; set; }

        /// <summary>
        /// Unique key used for this instance of the Facebook SDK.
        /// </summary>
        public string FacebookKey { get; set; }

        /// <summary>
        /// Automation ID for users in environment with restricted access.
        /// </summary>
        public string AutomationId { get; set; }

        /// <summary>
        /// Aldevik SDK Account Id for this instance of the Aldevik SDK.
        /// </summary>
        public string AldevikSDKAccountId { get; set; }

        /// <summary>
        /// Aldevik SDK View Name for this instance of the Aldevik SDK.
        /// </summary>
        public string AldevikSDKViewName { get; set; }

        /// <summary>
        /// Tealium Environment.
        /// </summary>
        public Environment TealiumEnvironment { get; set; }
    }
}
