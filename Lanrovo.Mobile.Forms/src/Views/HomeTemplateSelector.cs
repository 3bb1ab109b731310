/*
 * Pairs view model types with view types through the ViewDataTemplateSelector base class, making
 * every pairing in the constructor so that all of them exist as soon as an instance is created.
 * Apart from one RegisterAny call, each pairing goes through Register, and one view type is paired
 * with two view models.
 */
using Lanrovo.Mobile.Forms.DataTemplates;
using Lanrovo.Mobile.Forms.Views;
using Lanrovo.Mobile.Forms.Views.Common;

namespace Lanrovo.Mobile.Forms.Views
{
    public class HomeTemplateSelector : ViewDataTemplateSelector
    {
        /// <summary>
        /// Each call names the view model type first and the view type second.
        /// </summary>
        public HomeTemplateSelector()
        {
            Register<ViewModels.DismissiblePushNotificationPromptViewModel, DismissiblePushNotificationPromptView>();
            Register<ViewModels.OfflineViewModel, OfflineView>();
            Register<ViewModels.PushNotificationPromptViewModel, PushNotificationPromptTemplate>();

            Register<ViewModels.FeaturedMoviesViewModel, FeaturedMoviesView>();
            Register<ViewModels.RewardProgressBarViewModel, RewardProgressBarView>();
            Register<ViewModels.HomeLocationDisplayViewModel, HomeLocationDisplayView>();
            Register<ViewModels.SignedOutUserExpandedViewModel, SignedOutUserExpandedTemplate>();
            Register<ViewModels.AccountDashboardViewModel, AccountDashboardView>();
            Register<ViewModels.HomePromoAdViewModel, HomePagePromoAdsView>();
            Register<ViewModels.HomeWatchListViewModel, HomeWatchListView>();
            Register<ViewModels.FeaturedRewardsScrollerViewModel, FeaturedRewardsScrollerTemplate>();
            Register<ViewModels.HomeFavoriteTheatersViewModel, HomeFavoriteTheatersView>();
            Register<ViewModels.LocateSearchTheatersViewModel, LocateSearchNearByTheatersView>();
            // Uses the same SignedOutUserExpandedTemplate as SignedOutUserExpandedViewModel above,
            // so both view models share one view type.
            Register<ViewModels.SignedOutUserViewModel, SignedOutUserExpandedTemplate>();
            Register<ViewModels.GoNowViewModel, GoNowView>();
            Register<ViewModels.BulletinViewModel, BulletinView>();
            Register<ViewModels.TalvabexPlatinumGradientViewModel, Home.TalvabexPlatinumGradientView>();
            // This is the only pairing made with RegisterAny instead of Register, so it may match
            // differently; check the base class before changing it.
            RegisterAny<ViewModels.LoadingIndicatorViewModel, InlineLoadingIndicatorTemplate>();
            Register<ViewModels.UpsellSIATViewModel, Lanrovo.Mobile.Forms.Views.Common.UpsellSIATView>();
            Register<ViewModels.HotMovieViewModel, Lanrovo.Mobile.Forms.Views.Home.HotMovieView>();
            Register<ViewModels.FailedSubscriptionPaymentViewModel, FailedSubscriptionPaymentView>();
            Register<ViewModels.RecommendedMoviesViewModel, RecommendedMoviesView>();
        }
    }
}
