/*
 * Drives a panel of loyalty shortcuts in which each relay command navigates to a rewards, history,
 * sign-up or tier-progress screen. The Your Rewards command uses the redeemed reward count to
 * choose between the rewards list and an empty-state screen. Two icon paths follow the app theme,
 * so the constructor subscribes to theme changes and Stop unsubscribes. The theme handler
 * re-raises change notifications for both icons so bound images reload. Membership flags are read
 * from the shared account and app settings each time they are evaluated.
 */
using Autofac;
using CommunityToolkit.Mvvm.Input;
using Lanrovo.Framework;
using Lanrovo.Framework.Enums.Loyalty;
using System;
using System.Threading.Tasks;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public partial class QuickLinksViewModel : TalvabexViewModel
    {
        /// <summary>
        /// A light theme picks the _1 image, while any other theme or a null App.Current picks the
        /// _2 image.
        /// </summary>
        public string HistoryIconSVGImageSource => App.Current?.SelectedTheme == AppTheme.Light ? "resource://Lanrovo.Mobile.Forms.Images.history_1.svg?assembly=Lanrovo.Mobile.Forms" : "resource://Lanrovo.Mobile.Forms.Images.history_2.svg?assembly=Lanrovo.Mobile.Forms";
        public string MC_ProgressIconSVGImageSource => App.Current?.SelectedTheme == AppTheme.Light ? "resource://Lanrovo.Mobile.Forms.Images.ic_platinum_progress_1.svg?assembly=Lanrovo.Mobile.Forms" : "resource://Lanrovo.Mobile.Forms.Images.ic_platinum_progress_2.svg?assembly=Lanrovo.Mobile.Forms";
        public bool HasSubscriptionMembership => Account.Instance.CustomerAcctStatus.HasSubscriptionMembership;
        /// <summary>
        /// True only when the settings flag is on and the account has a subscription membership.
        /// </summary>
        public bool ShowTierProgressWebView => MobileApp.Instance.Settings.EnableTierProgressWebView && Account.Instance.CustomerAcctStatus.HasSubscriptionMembership;

        public QuickLinksViewModel(ILifetimeScope scope) : base(scope)
        {
            App.Current.SelectedThemeChanged += SelectedThemeChanged;
        }

        public override void Stop()
        {
            base.Stop();
            // Detaches the handler added in the constructor; without it the app-wide event keeps a
            // reference to this view model after it stops.
            App.Current.SelectedThemeChanged -= SelectedThemeChanged;
        }

        private void SelectedThemeChanged(object sender, AppTheme e)
        {
            // These strings must match the property names exactly, or the bound images are not
            // refreshed.
            RaisePropertyChanged("HistoryIconSVGImageSource");
            RaisePropertyChanged("MC_ProgressIconSVGImageSource");
        }

        [RelayCommand]
        private async Task RedeemPoints()
        {
            var parameters = new LoyaltyRewardsViewModel.Parameters { Mode = Mode.RedeemPoints };
            await Navigate<LoyaltyRewardsViewModel, LoyaltyRewardsViewModel.Parameters>(parameters);
        }

        [RelayCommand]
        private async Task YourRewards()
        {
            try
            {
                // A missing summary is handled the same as zero redeemed rewards.
                if (Account.Instance.AccountSummary != null && Account.Instance.AccountSummary.RedeemedRewardsCount > 0)
                {
                    var parameters = new LoyaltyRewardsViewModel.Parameters { Mode = Mode.YourRewards };
                    await Navigate<LoyaltyRewardsViewModel, LoyaltyRewardsViewModel.Parameters>(
                        parameters);
                }
                else
                {
                    await Navigate<NoRewardsViewModel>();
                }
            }
            catch (Exception ex) 
            {
                MobileApp.Instance.LogException(ex);
            }
        }

        [RelayCommand]
        private async Task RewardsHistory()
        {
            var parameters =
                new MovieRewardsHistoryViewModel.MovieRewardsHistoryViewModelParameters(DefaultPanel.Points);
            await Navigate<MovieRewardsHistoryViewModel, MovieRewardsHistoryViewModel.MovieRewardsHistoryViewModelParameters>(parameters);
        }

        [RelayCommand]
        private async Task MCSignUp()
        {
            await Navigate<SubscriptionsSignupViewModel>();
        }

        [RelayCommand]
        private async Task TierProgress()
        {
            var parameters =
                new MovieRewardsTierProgressWebViewModel.Parameters { SelectedTab = 1 };
            await Navigate<MovieRewardsTierProgressWebViewModel, MovieRewardsTierProgressWebViewModel.Parameters>(parameters);
        }
    }
}
