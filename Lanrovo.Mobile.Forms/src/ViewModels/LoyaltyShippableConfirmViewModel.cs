/*
 * Shows the confirmation for a redeemed shippable reward, along with the address it ships to.
 * Prepare fills in either the whole redemption or only the reward from JSON parameters. Initialize
 * then fetches the redemption from the reward's history when none was passed, and loads share
 * points last in either case. Setting Redemption also refreshes the bound address text, which is
 * built from the redemption's ShippingAddress.
 */
using Autofac;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using System.Linq;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Newtonsoft.Json;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Mobile.Forms.Services;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class LoyaltyShippableConfirmViewModel : LoyaltyConfirmViewModel, ITalvabexViewModel<LoyaltyShippableConfirmViewModel.Parameters>, ICloseOnSignOut
    {
        private LoyaltyRedemption _redemption;
        public LoyaltyRedemption Redemption { 
            get => _redemption;
            set
            {
                _redemption = value;
                RaisePropertyChanged(nameof(Redemption));
                // The formatted address is derived from Redemption, so its change is raised too;
                // bindings then re-read it after LoadData sets a redemption.
                RaisePropertyChanged(nameof(FormattedShippingAddress));
            }
        }

        public string FormattedShippingAddress
        {
            get
            {
                if (Redemption == null || Redemption.ShippingAddress == null) return string.Empty;

                var addressLine2 = string.IsNullOrWhiteSpace(Redemption.ShippingAddress.AddressLine2) ? "" : $"{ Redemption.ShippingAddress.AddressLine2 }\n";
                return $"{ Redemption.ShippingAddress.Name }\n{ Redemption.ShippingAddress.AddressLine1 }\n{ addressLine2}{ Redemption.ShippingAddress.City }, { Redemption.ShippingAddress.State }  { Redemption.ShippingAddress.Zip }";
            }
        }

        public bool ShouldShowInstructions
        {
            get
            {
                if (CustomerReward == null) return false;

                return !string.IsNullOrEmpty(CustomerReward.RedemptionInstructions);
            }
        }

        public LoyaltyShippableConfirmViewModel(ILifetimeScope scope) : base(scope)
        {
            AutoTrackTealiumPageView = true;
        }

        public void Prepare(Parameters parameters)
        {
            if (parameters != null)
            {
                InvokedFrom = parameters.InvokedFrom;

                // A passed redemption takes precedence and supplies the reward itself, so
                // Initialize skips the history lookup. Otherwise only the reward is known, and the
                // redemption is fetched later.
                if(!string.IsNullOrEmpty(parameters.Redemption))
                {
                    Redemption = JsonConvert.DeserializeObject<LoyaltyRedemption>(parameters.Redemption);
                    CustomerReward = Redemption.Reward;
                }
                else
                {
                    CustomerReward = JsonConvert.DeserializeObject<LoyaltyCustomerReward>(parameters.CustomerReward);
                }
            }

            // Falls back to "Reward" when the parameters were null or no reward was deserialized.
            Title = CustomerReward?.Name ?? "Reward";
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            Analytics.MeasureScreen(AnalyticsScreenNames.LoyaltyShippableConfirm);

            // The history is queried only when Prepare had no redemption; share points are loaded
            // after that in either case.
            if (Redemption == null)
                await LoadData();

            await GetSharePoints();
        }

        private async Task LoadData()
        {
            IsBusy = true;
            ShowProgress();

            try
            {
                var summaryResponse = await new LoyaltyClient().GetRewardRedemptionHistory(Account.Instance.Customer.Id, CustomerReward.Id);
                // Picks the history entry whose reward redemption date equals this reward's, and
                // leaves Redemption null when none match. Errors show as an alert, and the finally
                // block resets the busy state and progress either way.
                Redemption = summaryResponse.Data.FirstOrDefault(x => x.Reward.DateRedeemed == CustomerReward.DateRedeemed);
            }
            catch (Exception ex)
            {
                HandleException(ex, "Error Loading Summary", false, HandleExceptionType.ShowAlert);
            }
            finally
            {
                IsBusy = false;
                DismissProgress();
            }
        }

        private void Reward_Redeemed(object sender, LoyaltyRedemptionResult e)
        {
            Close();
        }
               

        public class Parameters
        {
            public bool RedeemCompletion { get; set; }
            public string CustomerReward { get; set; }
            public string Redemption { get; set; }
            public string InvokedFrom { get; set; }
        }
    }
}
