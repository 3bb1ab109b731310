/*
 * Backs a dismissible card that asks the user to turn on push notifications, with every settings
 * read and write going through one PushNotificationSettingsHelper. ShowPrompt decides whether the
 * card shows and is recomputed by RefreshCardVisibility, which Initialize and the other flows
 * call. UpdateTalvabexRemoteNotification compares the stored app setting with the device's current
 * setting and, on a mismatch, stores the device value and registers or disables the device. The
 * two commands either request permission or store a dismissal, refresh the card, and in the
 * dismissal case broadcast a RefreshMessage.
 */
using System;
using CommunityToolkit.Mvvm.Messaging;
using System.Threading.Tasks;
using Autofac;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Lanrovo.Mobile.Forms.Enums;
using Lanrovo.Mobile.Forms.Messages;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.Utilities;
using Xamarin.Forms;
using static Lanrovo.Mobile.Forms.ViewModels.TalvabexViewModel;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public partial class DismissiblePushNotificationPromptViewModel : TalvabexViewModel
    {
        private readonly PushNotificationSettingsHelper _pushNotificationSettingsHelper;
        public string PromptTitle => "Remind Me";
        public string PromptDetails => "Enable push notifications and we'll send you updates for the movies in your Watch List.";
        public string PromptButtonTitle => "Enable Push Notifications";

        /// <summary>
        /// The source generator turns this field into a bindable ShowPrompt property that raises
        /// change notifications.
        /// </summary>
        [ObservableProperty]
        private bool _showPrompt;

        public DismissiblePushNotificationPromptViewModel(ILifetimeScope scope, IPushNotificationHelper pushNotificationHelper) : base(scope)
        {
            // The helper is built here from the injected pushNotificationHelper, so each view
            // model gets its own instance.
            _pushNotificationSettingsHelper = new PushNotificationSettingsHelper(pushNotificationHelper);
        }

        public override async Task Initialize()
        {
            await RefreshCardVisibility();
        }

        public async Task RefreshCardVisibility()
        {
            try
            {
                // If the check throws, the exception is logged and ShowPrompt keeps its previous
                // value.
                ShowPrompt = await _pushNotificationSettingsHelper.ShowPushNotificationPrompts();
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
        }

        public async Task UpdateTalvabexRemoteNotification()
        {
            try
            {
                await RefreshCardVisibility();
                bool isDevicePushEnabled = await _pushNotificationSettingsHelper.GetDevicePushNotificationSetting();
                // Nothing is stored or re-registered unless the two settings differ, so repeated
                // calls with no change only refresh the card.
                if(_pushNotificationSettingsHelper.LocalPushNotificationAppSetting != isDevicePushEnabled)
                {
                    //User has changed his device push notification setting in Settings->App
                    _pushNotificationSettingsHelper.UpdateLocalPushNotificationDeviceSetting(isDevicePushEnabled);
                    if(isDevicePushEnabled)
                        MobileApp.Instance.RegisterMobileDeviceAsync(true);
                    else
                        MobileApp.Instance.DisableDeviceForPushNotifications();
                }
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            } 
        }

        [RelayCommand]
        private async Task EnableRemoteNotifications()
        {
            bool promptAccepted = await _pushNotificationSettingsHelper.EnablePushNotificationsForDevice();
            if (promptAccepted)
            {
                // On iOS an accepted prompt just refreshes the card; on other platforms, and
                // whenever the prompt is declined, the dialog for opening notification settings is
                // shown.
                if(Device.RuntimePlatform == Device.iOS)
                    await RefreshCardVisibility();
                else
                    await _pushNotificationSettingsHelper.DisplayOpenNotificationSettingsDialog();
            }
            else
                await _pushNotificationSettingsHelper.DisplayOpenNotificationSettingsDialog();

        }

        [RelayCommand]
        private async Task DismissFuturePushNotificationPrompts()
        {
            try
            {
                // The setting is written before the refresh and the broadcast, so both run after
                // the change is stored.
                _pushNotificationSettingsHelper.UpdateFuturePushNotificationPromptsSetting(false);
                await RefreshCardVisibility();
                CommunityToolkit.Mvvm.Messaging.WeakReferenceMessenger.Default.Send(new RefreshMessage(RefreshFlag.PushNotificationSettingChanged));
            }
            catch (Exception ex)
            {
                // Failures here are shown to the user as an alert.
                HandleException(ex, "Can't open settings", false, HandleExceptionType.ShowAlert);
            }
        }

    }
}
