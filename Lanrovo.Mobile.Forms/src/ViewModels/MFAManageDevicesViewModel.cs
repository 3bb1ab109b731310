/*
 * Loads the signed-in customer's verified devices from the customer API into a bound list, and
 * derives an empty-state flag and message from that list. Initialize does the first load and
 * TryAgainCommand repeats it after a failure. Each device-removed message also triggers a reload,
 * until Stop unregisters the messages.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Threading.Tasks;
using Autofac;
using CommunityToolkit.Mvvm.Messaging;
using Lanrovo.Mobile.Forms.Messages;
using Lanrovo.Mobile.Forms.Utilities;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class MFAManageDevicesViewModel : TalvabexViewModel
    {
        private ObservableRangeCollection<VerifiedDeviceViewModel> _verifiedDevices = new ObservableRangeCollection<VerifiedDeviceViewModel>();
        /// <summary>
        /// The setter notifies both derived properties because they are computed from this
        /// collection.
        /// </summary>
        public ObservableRangeCollection<VerifiedDeviceViewModel> VerifiedDevices
        {
            get => _verifiedDevices;
            set
            {
                SetProperty(ref _verifiedDevices, value);
                RaisePropertyChanged("HasVerifiedDevices");
                RaisePropertyChanged("DescriptionMessage");
            }
        }

        /// <summary>
        /// A null collection and an empty one both give false.
        /// </summary>
        public bool HasVerifiedDevices => VerifiedDevices?.Count > 0;

        public string DescriptionMessage
        {
            get 
            {
                return !HasVerifiedDevices
                    ? "You don't have any devices currently authorized with two factor authentication."
                    : "Manage Your List of Approved Devices for Two-Factor Authentication.";
            } 
        }

        public MFAManageDevicesViewModel(ILifetimeScope scope) : base(scope)
        {
            Title = "Manage Approved Devices";
            // The UnregisterAll call in Stop is what ends these reloads. Without it, later
            // removals would keep reloading this instance.
            WeakReferenceMessenger.Default.Register<MFADeviceRemovedMessage>(this, OnDeviceRemoved);
            TryAgainCommand = SetupAsyncCommand(LoadData);
        }

        #region Lifecycle
        public override async Task Initialize()
        {
            await base.Initialize();
            await LoadData();
        }

        public override void Stop()
        {
            base.Stop();
            WeakReferenceMessenger.Default.UnregisterAll(this);
        }
        #endregion

        #region Events and Messaging
        /// <summary>
        /// The messenger callback returns nothing, hence async void. LoadData catches its own
        /// exceptions, so none reach this method.
        /// </summary>
        private async void OnDeviceRemoved(object recipient, MFADeviceRemovedMessage message)
        {
            await LoadData();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Refills the existing collection in place, so bindings keep the same instance.
        /// ShowTryAgain is cleared first and set again only when something in the try block throws.
        /// IsBusy is reset in finally on both paths.
        /// </summary>
        private async Task LoadData()
        {
            try
            {
                ShowTryAgain = false;
                IsBusy = true;

                var response = await new CustomerClient().GetVerifiedDevices(Account.Instance.Customer.Id);
                // The list is cleared only after the await returns, so a failed request leaves the
                // previous items visible. A null Data leaves the list empty.
                VerifiedDevices.Clear();
                if (response.Data != null)
                {
                    VerifiedDevices.AddRange(VerifiedDeviceViewModel.ToViewModels(Scope, response.Data), NotifyCollectionChangedAction.Add);
                }
                // Clear and AddRange do not go through the property setter, so the derived
                // properties are raised here by hand.
                RaisePropertyChanged("HasVerifiedDevices");
                RaisePropertyChanged("DescriptionMessage");
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
                MobileApp.Instance.TraceError(nameof(MFAManageDevicesViewModel), ex.ToString());
                ShowTryAgain = true;
            }
            finally
            {
                IsBusy = false;
            }
        }
        #endregion
    }
}
