/*
 * Combines app-level notification settings with platform push-notification checks from
 * IPushNotificationHelper to decide whether to prompt the user and to route them to system
 * settings. Settings holds the shared state: NotificationsAllowed backs both
 * LocalPushNotificationAppSetting and UpdateLocalPushNotificationDeviceSetting, and
 * ShowFuturePushNotificationPrompts lets the user opt out of later prompts.
 */
using System.Net.Http;
using System.Threading.Tasks;
using Lanrovo.Mobile.Common;
using Lanrovo.Mobile.Forms.Services;
using FFImageLoading;

namespace Lanrovo.Mobile.Forms.Utilities
{
    public class PushNotificationSettingsHelper
    {
        IPushNotificationHelper _pushNotificationHelper;

        public bool LocalPushNotificationAppSetting => Settings.NotificationsAllowed;

        public PushNotificationSettingsHelper(IPushNotificationHelper pushNotificationHelper)
        {
            _pushNotificationHelper = pushNotificationHelper;
        }

        public void UpdateFuturePushNotificationPromptsSetting(bool show)
        {
            Settings.ShowFuturePushNotificationPrompts = show;
        }

        public async Task<bool> ShowPushNotificationPrompts()
        {
            var device = await GetDevicePushNotificationSetting();
            var show = Settings.ShowFuturePushNotificationPrompts;

            // Prompts only when device and app both disallow notifications, future prompts are
            // still wanted and the user is logged in.
            return !device && !LocalPushNotificationAppSetting && show && Account.Instance.IsLoggedIn;
        }

        public void UpdateLocalPushNotificationDeviceSetting(bool allow)
        {
            Settings.NotificationsAllowed = allow;
        }

        public async Task<bool> GetDevicePushNotificationSetting()
        {
            return await _pushNotificationHelper.PushNotificationsAllowed();
        }

        public Task<bool> EnablePushNotificationsForDevice()
        {
            return _pushNotificationHelper.EnablePushNotificationsForDevice();
        }

        public async Task DisplayOpenNotificationSettingsDialog()
        {
            // The dialog appears only after an earlier denial; it has an empty title, and Open
            // Settings returns true.
            if (await _pushNotificationHelper.HasUserPreviouslyDeniedNotifications())
            {
                var message = "Receiving notifications is currently disabled. Please update your settings and allow notifications.";
                var ok = "Open Settings";
                var cancel = "Cancel";

                var response = await App.Current.MainPage.DisplayAlert("", message, ok, cancel);

                if (response)
                {
                    _pushNotificationHelper.OpenSettings();
                }
            }

            // Set whether or not the dialog was shown or accepted.
            Settings.HasUserDeniedRemoteNotifications = true;
        }
    }
}
