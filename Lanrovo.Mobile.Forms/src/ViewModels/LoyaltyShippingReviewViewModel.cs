/*
 * Shows the entered shipping address for review and submits the shippable reward redemption.
 * Prepare restores the reward, address and save flag from the JSON parameters sent by the address
 * screen. On a successful redemption, SubmitHandler notifies listeners through the static
 * RewardRedeemed event, refreshes the account summary, broadcasts a RewardRedeemedMessage, opens
 * the confirmation screen with the returned redemption and closes itself. Any other result shows
 * an alert and keeps this screen open.
 */
using Autofac;
using CommunityToolkit.Mvvm.Messaging;
using Lanrovo.Framework.Enums.Loyalty;
using Lanrovo.Mobile.Forms.Messages;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class LoyaltyShippingReviewViewModel : LoyaltyCustomerRewardBaseViewModel<LoyaltyShippingReviewViewModel.Parameters>, ICloseOnSignOut
    {
        /// <summary>
        /// Static, so subscribers such as the address screen receive it without a reference to this
        /// instance. It is raised only for a successful result.
        /// </summary>
        public static event EventHandler<LoyaltyRedemptionResult> RewardRedeemed;

        private string _resultsMessage;
        public string ResultsMessage { get => _resultsMessage; set { _resultsMessage = value; RaisePropertyChanged(nameof(ResultsMessage)); } }
        
        private bool _allowRetry;
        public bool AllowRetry { get => _allowRetry; set { _allowRetry = value; RaisePropertyChanged(nameof(AllowRetry)); } }
        
        /// <summary>
        /// Copied from the parameters and sent with the redemption request as the save-address
        /// flag.
        /// </summary>
        protected bool _saveAddress;

        public string Instructions
        {
            get
            {
                return "Please review your shipping information and confirm that all is correct.";
            }
        }

        public Address ShippingAddress { get; protected set; }

        public string FormattedAddress
        {
            get
            {
                var addressLine2 = string.IsNullOrWhiteSpace(ShippingAddress.AddressLine2) ? "" : $"{ ShippingAddress.AddressLine2 }\n";
                return $"{ ShippingAddress.Name }\n{ ShippingAddress.AddressLine1 }\n{ addressLine2}{ ShippingAddress.City }, { ShippingAddress.State }  { ShippingAddress.Zip }";
            }
        }

        public LoyaltyShippingReviewViewModel(ILifetimeScope scope) : base(scope)
        {
            SubmitCommand = SetupAsyncCommand(SubmitHandler, commandCoordinatorScope: CommandCoordinatorScope.ViewModel);
            GoBack = SetupCommand(GoBackHandler, false, CommandCoordinatorScope.ViewModel);
            Title = "Address Review";
        }

        public override void Prepare(Parameters parameters)
        {
            CustomerReward = JsonConvert.DeserializeObject<LoyaltyCustomerReward>(parameters.RewardJson);
            ShippingAddress = JsonConvert.DeserializeObject<Address>(parameters.ShippingAddressJson);
            _saveAddress = parameters.SaveAddress;
            RaiseAllPropertiesChanged();
        }

        public ICommand SubmitCommand { get; protected set; }
        protected async Task SubmitHandler()
        {
            try
            {
                ShowProgress();
                IsBusy = true;

                // The reward id, address and save flag go out in one request, and the returned
                // result type chooses between the success path and the alert.
                var response = await new LoyaltyClient().RedeemShippableRewardAsync(Account.Instance.Customer.Id, CustomerReward.Id, ShippingAddress, _saveAddress);

                if (response.Data.Result == LoyaltyRedemptionResultType.Success)
                {
                    if (RewardRedeemed != null)
                    {
                        RewardRedeemed.Invoke(this, new LoyaltyRedemptionResult 
                        { 
                            Redemption = response.Data.Redemption,
                            Result = response.Data.Result, 
                            ResultDetail = response.Data.ResultDetail
                        });
                    }

                    // The points left are loaded before the screens that show them reload.
                    await Account.Instance.RefreshAccountSummary(true);
                    WeakReferenceMessenger.Default.Send(new RewardRedeemedMessage());

                    // Only the serialized redemption is passed, so the confirmation screen takes
                    // its reward from it and skips its own history lookup.
                    await Navigate<LoyaltyShippableConfirmViewModel, LoyaltyShippableConfirmViewModel.Parameters>(
                        new LoyaltyShippableConfirmViewModel.Parameters 
                        { 
                            Redemption = JsonConvert.SerializeObject(response.Data.Redemption)
                        },
                        true);

                    // Closes this review screen after the confirmation opens; the event raised
                    // above has already closed the address screen.
                    await Close();
                }
                else
                {
                    // The response's result detail is appended to the alert text, and the screen
                    // stays open so the user can submit again.
                    ShowAlert("Redemption Error", "Unable to complete redemption at this time; " + response.Data.ResultDetail, "Ok");
                }
            }
            catch (Exception e)
            {
                HandleException(e, "Error Redeeming Reward", false, HandleExceptionType.ShowAlert);
            }
            finally
            {
                IsBusy = false;
                DismissProgress();
            }
        }

        public ICommand GoBack { get; protected set; }
        /// <summary>
        /// Closes this screen without submitting anything.
        /// </summary>
        protected void GoBackHandler()
        {
            Close();
        }

        public class Parameters
        {
            public string RewardJson { get; set; }
            public string ShippingAddressJson { get; set; }
            public bool SaveAddress { get; set; }
        }
    }
}
