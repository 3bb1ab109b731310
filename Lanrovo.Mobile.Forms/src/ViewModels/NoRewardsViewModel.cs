/*
 * Backs the empty-state screen that the Your Rewards quick link opens when no redeemed rewards are
 * counted, supplying a fixed title and explanatory text.
 */
using Autofac;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class NoRewardsViewModel : TalvabexViewModel
    {
        public NoRewardsViewModel(ILifetimeScope scope) : base(scope)
        {
            Title = "Your Rewards";
        }

        public string NoReedemedRewardsText => "Your redeemed rewards will be shown here while they’re active and can be used. Your past rewards that are no longer active (used coupons, expired rewards, ordered physical rewards) can be found in your Movie Rewards History.";
    }
}
