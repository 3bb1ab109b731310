using System.Threading.Tasks;
using System.Runtime.CompilerServices;
namespace Lanrovo.Mobile.Forms.Services {
    /// <summary>
    /// GetAdvertisingInfo returns a nullable result, so callers must handle a missing advertising
    /// id.
    /// </summary>
    public interface IDataPrivacyMgr {
        /// <summary>
        /// Get the advertising ID and, on iOS, the state of advertising restrictions/limits.
        /// </summary>
        /// <returns>The advertising info</returns>
        Task<AdvertisingInfo?> GetAdvertisingInfo();

        /// <summary>
        /// IDFA is available and the CCPA setting is off
        /// </summary>
        /// <param name="includeCCPACheck"></param>
        /// <returns></returns>
        Task<bool> IsTrackingAllowed(bool includeCCPACheck, bool includeEverDeniedCheck=false);

        /// <summary>
        /// Determines if the app tracking tracking prompt should be displayed.
        /// Only shows on iOS for now since Google Play tracking permissions are baked into the app.
        /// </summary>
        /// <returns></returns>
        bool ShouldShowAppTrackingTransparencyPrompt();

        /// <summary>
        /// The prompt is async and returns bool. Check ShouldShowAppTrackingTransparencyPrompt
        /// first, since that check limits it to iOS.
        /// </summary>
        Task<bool> ShowAppTrackingTransparencyPrompt();
    }
}
