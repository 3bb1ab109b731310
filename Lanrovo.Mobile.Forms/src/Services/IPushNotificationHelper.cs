using System.Threading.Tasks;
using Lanrovo.Mobile.Forms.Utilities;
namespace Lanrovo.Mobile.Forms.Services {
    /// <summary>
    /// On iOS the permission prompt is shown only once, so after a denial OpenSettings is the way
    /// back.
    /// </summary>
    public interface IPushNotificationHelper {
        /// <summary>
        /// Internal method for checking if current device has push notifications enabled for the app
        /// </summary>
        /// <returns></returns>
        Task<bool> PushNotificationsAllowed();

        /// <summary>
        /// Method for internally opening device's notification settings
        /// </summary>
        void OpenSettings();

        /// <summary>
        /// Method for enabling push notifications for device
        /// </summary>
        /// <returns></returns>
        Task<bool> EnablePushNotificationsForDevice();

        /// <summary>
        /// Internal method for checking if notifications were previously denied
        /// </summary>
        /// <returns></returns>
        Task<bool> HasUserPreviouslyDeniedNotifications();

        /// <summary>
        /// Set the app icon badge number
        /// (iOS Only)
        /// </summary>
        /// <param name="badgeCount"></param>
        /// <returns></returns>
        void SetAppIconBadgeCount(int badgeCount);
        /// <summary>
        /// T is unconstrained, so each platform can pass its own payload type and any object
        /// compiles here.
        /// </summary>
        LanrovoRemoteNotification ParseNotification<T>(T data);
    }
}
