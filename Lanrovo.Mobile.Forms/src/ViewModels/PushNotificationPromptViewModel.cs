/*
 * Drives a card that asks the user to turn on push notifications and keeps the stored permission
 * state in step with the device. Initialize and RefreshCardVisibility query the helper resolved
 * from the scope and show the card only while notifications are not allowed. They also register or
 * disable the device when the stored value changes. The enable command asks the helper to enable
 * notifications: success on iOS leads to a refresh, while any other outcome goes to
 * NotifyUserToOpenSettings, which may offer to open the system settings.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class PushNotificationPromptViewModel : TalvabexViewModel
    {
        IPushNotificationHelper _pushNotificationHelper;

        public string PromptTitle => "Don't Miss Anything";
        public string PromptDetails => "Find out about special offers, new rewards, and advance tickets for the biggest movies.";
        public string PromptButtonTitle => "Enable Push Notifications";

        private bool _showPrompt;
        public bool ShowPrompt
        {
            get => _showPrompt;
            protected set
            {
                _showPrompt = value;
                RaisePropertyChanged("ShowPrompt");
            }
        }

        public ICommand EnableRemoteNotificationsCommand { get; protected set; }

        public PushNotificationPromptViewModel(ILifetimeScope scope) : base(scope)
        {
            _pushNotificationHelper = scope.Resolve<IPushNotificationHelper>();
            EnableRemoteNotificationsCommand = SetupAsyncCommand(EnableRemoteNotificationsHandler);

        }

        /// <summary>
        /// On platforms other than iOS, a successful enable still goes to NotifyUserToOpenSettings,
        /// so the card is not refreshed by this handler there.
        /// </summary>
        async Task EnableRemoteNotificationsHandler()
        {
            if (await _pushNotificationHelper.EnablePushNotificationsForDevice())
            {
                if (Device.RuntimePlatform == Device.iOS)
                {
                    await RefreshCardVisibility();
                }
                else
                {
                    await NotifyUserToOpenSettings();
                }
                
            }
            else
            {
                await NotifyUserToOpenSettings();
            }
        }

        /// <summary>
        /// The alert appears only if the helper reports an earlier denial, and DisplayAlert returns
        /// true for the accept button, which opens the settings. The denied flag is stored in every
        /// case, whether or not the alert was shown or accepted.
        /// </summary>
        async Task NotifyUserToOpenSettings()
        {
            if(await _pushNotificationHelper.HasUserPreviouslyDeniedNotifications())
            {
                string title = string.Empty;
                string message = "Receiving notifications is currently disabled. Please update your settings and allow notifications.";
                string accept = "Open Settings";
                string cancel = "Cancel";

                if(await App.Current.MainPage.DisplayAlert(title, message, accept, cancel))
                {
                    _pushNotificationHelper.OpenSettings();
                }
            }
            Settings.HasUserDeniedRemoteNotifications = true;
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            await RefreshCardVisibility();
        }

        /// <summary>
        /// Register or disable runs only when the result differs from
        /// Settings.NotificationsAllowed. For example, stored false and now true calls
        /// RegisterMobileDeviceAsync once, and a second refresh that reads true again does nothing.
        /// If the helper throws, the exception is logged and ShowPrompt keeps its last value.
        /// </summary>
        public async Task RefreshCardVisibility()
        {
            try
            {
                var notificationsAllowed = await _pushNotificationHelper.PushNotificationsAllowed();
                ShowPrompt = !notificationsAllowed;

                if (notificationsAllowed != Settings.NotificationsAllowed)
                {
                    Settings.NotificationsAllowed = notificationsAllowed;
                    if (notificationsAllowed)
                    {
                        MobileApp.Instance.RegisterMobileDeviceAsync(true);
                    }
                    else
                    {
                        MobileApp.Instance.DisableDeviceForPushNotifications();
                    }
                }
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
        }
    }
}
