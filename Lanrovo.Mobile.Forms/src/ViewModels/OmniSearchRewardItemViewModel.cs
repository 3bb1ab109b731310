/*
 * Wraps one loyalty reward found by the search and exposes a command that opens it. The command
 * leaves any open modal, switches to the Rewards tab and, for a logged-in customer, fetches that
 * customer's copy of the reward by customer and reward id before showing it.
 */
using Autofac;
using Lanrovo.Mobile.Forms.Views;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class OmniSearchRewardItemViewModel : TalvabexViewModel
    {
        public LoyaltyReward Reward { get; set; }

        public OmniSearchRewardItemViewModel(ILifetimeScope scope, LoyaltyReward reward) : base(scope)
        {
            Reward = reward;
            ViewRewardCommand = SetupAsyncCommand(ViewRewardHandler);
        }

        #region ViewRewardCommand
        public ICommand ViewRewardCommand { get; protected set; }
        /// <summary>
        /// The modal is dismissed before the tab switch; when no one is logged in, the handler
        /// stops after switching tabs.
        /// </summary>
        private async Task ViewRewardHandler()
        {
            if (InModalNavigation)
            {
                await DismissModal();
            }

            SetActiveTab(MainPageTab.Rewards);

            if (Account.Instance.IsLoggedIn)
            {
                try
                {
                    IsBusy = true;
                    // Cleared before the call so an earlier failure is not left in place; a thrown
                    // exception is wrapped and logged, not rethrown, and finally clears IsBusy
                    // either way.
                    ServiceCallException = null;
                    var getLoyaltyRewardCall = await new LoyaltyClient().GetCustomerLoyaltyReward(Account.Instance.Customer.Id, Reward.Id);
                    var customerReward = getLoyaltyRewardCall?.Data?.Reward;
                    // A null response, data or reward is skipped without any message, which leaves
                    // the user on the Rewards tab.
                    if (customerReward != null)
                    {
                        await ShowCustomerReward(customerReward, "", false);
                    }
                }
                catch (Exception ex)
                {
                    MobileApp.Instance.LogException(new Exception("Unable to load Reward.", ex));
                }
                finally
                {
                    IsBusy = false;
                }
            }
        }
        #endregion ViewRewardCommand
    }
}
