/*
 * Wraps one verified device for a list of trusted devices and removes it from two-factor
 * authentication on request. The remove command calls the customer client with the signed-in
 * customer's id and this device's id. A true result sends a removal message and shows a toast; if
 * the removed device is the one running the app, it also signs out and clears to the root page. A
 * false result or any exception shows the same error alert.
 */
using Autofac;
using Lanrovo.Mobile.Forms.Messages;
using CommunityToolkit.Mvvm.Messaging;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Lanrovo.Mobile.Forms.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class VerifiedDeviceViewModel : TalvabexViewModel
    {
        VerifiedDevice _verifiedDevice;
        public VerifiedDevice VerifiedDevice
        {
            get => this._verifiedDevice;
            set => this.SetProperty(ref this._verifiedDevice, value);
        }

        public ICommand RemoveDeviceCommand { get; protected set; }

        async Task RemoveDeviceHandler()
        {
            try
            {
                var custClient = new CustomerClient();
                var restResponse = await custClient.RemoveVerifiedDevice(Account.Instance.Customer.Id, this.VerifiedDevice.DeviceId);

                if (restResponse.Data)
                {
                    // The message goes out before any sign-out below, so other screens can react
                    // to the removal.
                    WeakReferenceMessenger.Default.Send(new MFADeviceRemovedMessage());
                    this.ShowPopToast($"{VerifiedDevice.DeviceName} removed from Two-Factor Authentication", 2000);

                    // Check if device removed was current device, then logout and to root
                    if (this.VerifiedDevice.DeviceId.Equals(MobileApp.Instance.DeviceId))
                    {
                        // Signs out only when the removed device is the one running the app.
                        Account.Instance.Logout();
                        await ClearToRoot();
                    }
                }
                else
                { 
                    var title = "Error Removing Device";
                    var message = $"Error removing {VerifiedDevice.DeviceName} from Two-Factor Authentication";
                    var cancel = "OK";
                    this.ShowAlert(title, message, cancel);
                }
            }
            catch (Exception e)
            {
                // The exception is also logged; the alert text is the same as in the false-result
                // case.
                MobileApp.Instance.LogException(e);

                var title = "Error Removing Device";
                var message = $"Error removing {VerifiedDevice.DeviceName} from Two-Factor Authentication";
                var cancel = "OK";
                this.ShowAlert(title, message, cancel);
            }
        }

        public VerifiedDeviceViewModel(ILifetimeScope scope, VerifiedDevice verifiedDevice) : base(scope)
        {
            this.VerifiedDevice = verifiedDevice;

            this.RemoveDeviceCommand = base.SetupAsyncCommand(RemoveDeviceHandler
               , commandCoordinatorScope: CommandCoordinatorScope.ViewModel);
        }

        #region Static Methods
        /// <summary>
        /// Creates one wrapper per device, keeping the list order, and all of them share the given
        /// scope.
        /// </summary>
        public static List<VerifiedDeviceViewModel> ToViewModels(ILifetimeScope scope, List<VerifiedDevice> verifiedDevices)
        {
            var vms = new List<VerifiedDeviceViewModel>();

            foreach (var device in verifiedDevices)
            {
                VerifiedDeviceViewModel viewModel = new VerifiedDeviceViewModel(scope, device);
                vms.Add(viewModel);
            }

            return vms;
        }
        #endregion
    }
}
