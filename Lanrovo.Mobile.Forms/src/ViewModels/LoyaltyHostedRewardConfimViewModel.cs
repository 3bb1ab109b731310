/*
 * Confirmation screen for a hosted reward. Prepare rebuilds the reward from a JSON string
 * parameter and sets the title from it. PlayBingoCommand opens the reward's web view modally,
 * passing along the reward and where the flow started, and then closes this screen.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Newtonsoft.Json;
using Xamarin.CommunityToolkit.ObjectModel;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class LoyaltyHostedRewardConfimViewModel : LoyaltyConfirmViewModel, ITalvabexViewModel<LoyaltyHostedRewardConfimViewModel.Parameters>, ICloseOnSignOut
    {
        /// <summary>
        /// False when there is no reward, or when its redemption instructions are null or empty.
        /// </summary>
        public bool ShouldShowInstructions
        {
            get
            {
                if (CustomerReward is null)
                    return false;

                return !String.IsNullOrEmpty(CustomerReward.RedemptionInstructions);
            }
        }

        /// <summary>
        /// Formats the expiry as month/day/four-digit year, without leading zeros on month or day.
        /// CustomerReward must already be set, because it is read directly.
        /// </summary>
        public string ExpiresCaptionFormat2
        {
            get { return $"Expires {CustomerReward.ExpirationDate:M/d/yyyy}"; }
        }
        
        /// <summary>
        /// Redeclared with new, so this type exposes the base caption unchanged under the same
        /// name.
        /// </summary>
        public new string ExpiresCaption
        {
            get { return base.ExpiresCaption; }
        }
        
        public class Parameters
        {
            public string CustomerReward { get; set; }
            public string InvokedFrom { get; set; }
        }

        public LoyaltyHostedRewardConfimViewModel(ILifetimeScope scope) : base(scope)
        {
            PlayBingoCommand = SetupAsyncCommand(PlayBingoHandler);

            AutoTrackTealiumPageView = true;
        }

        public void Prepare(Parameters parameters)
        {
            if (parameters != null)
            {
                // The reward arrives as a JSON string and is deserialized here; a null parameters
                // object leaves the reward as it was.
                CustomerReward = JsonConvert.DeserializeObject<LoyaltyCustomerReward>(parameters.CustomerReward);
                InvokedFrom = parameters.InvokedFrom;
            }

            // Falls back to "Reward" when no reward is set or the reward has no name.
            Title = CustomerReward?.Name ?? "Reward";
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            
            Analytics.MeasureScreen(AnalyticsScreenNames.LoyaltyBingoConfirm);
        }

        #region Commands

        public ICommand PlayBingoCommand { get; protected set; }

        private async Task PlayBingoHandler()
        {
            // The reward is serialized back to JSON because the web view's Parameters carry it as
            // a string. Close runs only after the navigation call completes.
            await this.NavigateModal<LoyaltyHostedRewardWebviewViewModel, LoyaltyHostedRewardWebviewViewModel.Parameters>(new LoyaltyHostedRewardWebviewViewModel.Parameters()
            {
                CustomerReward = JsonConvert.SerializeObject(CustomerReward), InvokedFrom = InvokedFrom
            });
            await Close();
        }

        #endregion
    }
}
