/*
 * Exposes read-only app version data, counts of launches, purchases and redemptions, and the time
 * of the last rating prompt. Init takes the current and latest version strings. AppLaunched,
 * PurchaseComplete and RedemptionComplete record those events, and the last two run
 * asynchronously.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Lanrovo.Mobile.Forms.Services {
    public interface IRatingMgr {
        string AppVersion { get; }

        string LatestAppVersion { get; }

        string LastLaunchAppVersion { get; }

        int Launches { get; }

        int Purchases { get; }

        int Redemptions { get; }

        DateTime? LastRatingPrompt { get; }

        void Init(string appVersion, string latestAppVersion);

        void ResetData();

        /// <summary>
        /// Records that user has launched the app.
        /// </summary>
        void AppLaunched();

        Task PurchaseComplete();

        Task RedemptionComplete();
    }
}
