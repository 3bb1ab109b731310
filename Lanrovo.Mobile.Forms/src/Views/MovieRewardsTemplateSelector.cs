/*
 * Supplies the movie rewards list with a table pairing each view model type with the view or item
 * template that renders it, registering every pair with the base template selector in the
 * constructor. Lookup and template creation happen in the base class; this subclass only fills the
 * table.
 */
using Lanrovo.Mobile.Forms.DataTemplates;
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Views
{
    public class MovieRewardsTemplateSelector : ViewDataTemplateSelector
    {
        public MovieRewardsTemplateSelector()
        {
            // Each call names the view model type first and the view type that displays it second;
            // every view model type here appears once.
            Register<ForcedPauseViewModel, ForcedPauseView>();
            Register<ReactivateMembershipViewModel, ReactivationPanelItemTemplate>();
            Register<LoyaltyRewardTemplateViewModel, LoyaltyRewardSectionTemplate>();
            Register<MovieRewardsMYMLauncherViewModel, MovieRewardsMYMLauncherView>();
            Register<MovieRewardsFAQViewModel, MovieRewardsFAQItemTemplate>();
            Register<UpgradeBenefitsViewModel, UpgradeBenefitsItemTemplate>();
            Register<SubscriptionCreditInfoViewModel, SubscriptionCreditInfoItemTemplate>();
            Register<InformationViewModel, InformationItemTemplate>();
            Register<FailedSubscriptionPaymentViewModel, FailedSubscriptionPaymentView>();
            Register<TryAgainViewModel, ErrorLoadingPanel>();
            Register<MovieRewardsPausePendingViewModel, MovieRewardsPausePendingItemTemplate>();
            Register<MovieRewardsPausedViewModel, MovieRewardsPausedItemTemplate>();
            // The loading indicator is the only pair registered through RegisterAny rather than
            // Register.
            RegisterAny<LoadingIndicatorViewModel, InlineLoadingIndicatorTemplate>();
            Register<BulletinViewModel, BulletinView>();
            Register<MovieRewardsTierProgressViewModel, MovieRewardsTierProgressView>();
            Register<RewardProgressBarViewModel, RewardProgressBarView>();
            Register<MovieRewardsTierWelcomeViewModel, MovieRewardsTierWelcomeView>();
            Register<QuickLinksViewModel, QuickLinksView>();
        }
    }
}
