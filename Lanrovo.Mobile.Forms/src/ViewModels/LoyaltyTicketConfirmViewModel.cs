/*
 * Shows the result of a ticket reward redemption and offers a way back to the movies tab. Prepare
 * accepts a serialized redemption if one is present; its setter also copies the redemption's
 * Reward into CustomerReward. Otherwise Prepare falls back to a serialized customer reward.
 * Initialize records the screen for analytics. If no redemption was supplied, it loads the
 * reward's redemption history and picks the entry whose redeemed date matches the reward's. Share
 * points are fetched after that. The CTA command selects the Movies tab and then clears the
 * navigation stack.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.Views;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Newtonsoft.Json;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class LoyaltyTicketConfirmViewModel : LoyaltyConfirmViewModel, ITalvabexViewModel<LoyaltyTicketConfirmViewModel.Parameters>
    {
        /// <summary>
        /// CustomerReward and Redemption carry JSON. When Redemption is non-empty it takes
        /// precedence and CustomerReward is ignored.
        /// </summary>
        public class Parameters
        {
            public string CustomerReward { get; set; }
            public string Redemption { get; set; }
            public string InvokedFrom { get; set; }
        }

        LoyaltyRedemption _redemption;
        public LoyaltyRedemption Redemption
        {
            get { return _redemption; }
            // Besides storing the value, the setter replaces CustomerReward with the redemption's
            // Reward. The headline, sub-headline and expiry properties all read from that reward.
            set
            {
                _redemption = value;

                CustomerReward = _redemption.Reward;

                RaisePropertyChanged(nameof(Redemption));
            }
        }

        public string TicketRedeemedHeadline
        {
            get
            {
                return CustomerReward.TicketRedeemedHeadline;
            }
        }

        public string TicketRedeemedSubHeadline
        {
            get
            {
                return CustomerReward.TicketRedeemedSubHeadline;
            }
        }

        public override string ExpiresCaption
        {
            get
            {
                // DateTime.MinValue means no expiration is set, and the caption is then empty.
                // Otherwise the date is shown with the full month name, the unpadded day and a
                // four-digit year.
                if (CustomerReward.ExpirationDate > DateTime.MinValue)
                {
                    return "Expires " + CustomerReward.ExpirationDate.ToString("MMMM d, yyyy");
                }
                else
                {
                    return "";
                }
            }
        }

        public LoyaltyTicketConfirmViewModel(ILifetimeScope scope) : base(scope)
        {
            CTACommand = SetupAsyncCommand(CTAHandler);

            AutoTrackTealiumPageView = true;
        }

        /// <summary>
        /// Reward
        /// </summary>
        public void Prepare(Parameters parameters)
        {
            // With null parameters, nothing is deserialized and Title falls back to "Reward"
            // unless CustomerReward already has a name.
            if (parameters != null)
            {
                InvokedFrom = parameters.InvokedFrom;

                if (!string.IsNullOrEmpty(parameters.Redemption))
                {
                    Redemption = JsonConvert.DeserializeObject<LoyaltyRedemption>(parameters.Redemption);
                }
                else
                {
                    CustomerReward = JsonConvert.DeserializeObject<LoyaltyCustomerReward>(parameters.CustomerReward);
                }
            }

            Title = CustomerReward?.Name ?? "Reward";
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            Analytics.MeasureScreen(AnalyticsScreenNames.LoyaltyShippableConfirm);

            // True when Prepare received no redemption JSON, so the redemption must be looked up
            // from the reward instead.
            if (Redemption == null)
            {
                await LoadData();
            }

            await GetSharePoints();
        }

        private async Task LoadData()
        {
            IsBusy = true;
            ShowProgress();

            try
            {
                var result = await new LoyaltyClient().GetRewardRedemptionHistory(Account.Instance.Customer.Id, CustomerReward.Id);
                // Matching on DateRedeemed selects this particular redemption among all of the
                // reward's redemptions in the history.
                Redemption = result.Data.FirstOrDefault(x => x.Reward.DateRedeemed == CustomerReward.DateRedeemed);
            }
            catch (Exception exc)
            {
                HandleException(exc, "Error Loading Summary");
            }
            finally
            {
                IsBusy = false;
                DismissProgress();
            }
        }

        #region CTA Command
        public ICommand CTACommand { get; protected set; }
        protected async Task CTAHandler()
        {
            SetActiveTab(MainPageTab.Movies);

            // Runs after the Movies tab has been selected.
            await ClearStack(false, true);
           
        }
        #endregion        

        private void Reward_Redeemed(object sender, LoyaltyRedemptionResult e)
        {
            Close();
        }

        public static void Show(TalvabexViewModel viewModel, Parameters parameters)
        {
            viewModel.Navigate<LoyaltyTicketConfirmViewModel, Parameters>(parameters);
        }

    }
}
