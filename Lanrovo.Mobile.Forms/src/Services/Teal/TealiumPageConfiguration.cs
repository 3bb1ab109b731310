/*
 * Holds the fixed table that links screens to analytics page data. Each entry pairs a view model's
 * type name with a page name, a page type and, on some entries, an event name. TealiumService
 * caches the table and searches it in list order, either by view model name or by page name. It
 * then copies PageType and PageName into the page_type and page_name attributes of each tracked
 * view. Because the search is first-match in list order, where an entry sits decides which one
 * answers a repeated key.
 */
using System.Collections.Generic;
using Lanrovo.Mobile.Forms.Models.Teal;

namespace Lanrovo.Mobile.Forms.Services.Teal
{
    /// <summary>
    /// Holds no state of its own, so editing the table takes effect through whichever list
    /// TealiumService has cached. That cached list is built once per process, so changes are seen
    /// only after a restart.
    /// </summary>
    public static class TealiumPageConfiguration
    {
        /// <summary>
        /// Returns a new list, with new entries, on every call. Callers that cache the result share
        /// those same entry objects afterwards, including each entry's Attributes dictionary.
        /// Several view models appear more than once: FAQListViewModel three times,
        /// TransactionsViewModel three times and AboutDetailViewModel three times. A lookup by type
        /// always gets the first of these, for example "recurring payments" for
        /// TransactionsViewModel and "mpaa rating" for AboutDetailViewModel. The later entries can
        /// only be reached by page name. Page names are not unique either: "transaction details"
        /// resolves to the concessions entry, because that entry comes before the ticket entry. Any
        /// new entry must have a page name that is not already in use, or a name lookup will never
        /// reach it.
        /// </summary>
        public static List<TealiumPageEvent> GetPagesToTrack()
        {
            // Only some entries set EventToTrackName: home, movie rewards, your account, both
            // purchase confirmations, mdp, movies, local theatre and food and drink. Every other
            // entry leaves it at the model's default, and that value is sent as the event name.
            // The final food and drink entry has no ViewModelName, so it can be found only through
            // its page name. PageType values are sent exactly as written, with mixed styles such
            // as "seat_map" and "about lanrovo", so any reporting that relies on them must match
            // these strings.
            return new List<TealiumPageEvent>()
            {
                new TealiumPageEvent()
                {
                    // nameof yields the simple type name, here "HomeViewModel", at compile time.
                    // That matches Type.Name as used by TrackViewEventByType. Renaming the view
                    // model keeps this string in step, and a removed type breaks the build instead
                    // of silently ending tracking.
                    ViewModelName = nameof(ViewModels.HomeViewModel),
                    EventToTrackName = "home_page",
                    PageName = "home",
                    PageType = "home",
                },
                new TealiumPageEvent()
                {
                    ViewModelName = nameof(ViewModels.MovieRewardsViewModel),
                    EventToTrackName = "loyalty",
                    PageName = "movie rewards",
                    PageType = "loyalty",
                },
                new TealiumPageEvent()
                {
                    ViewModelName = nameof(ViewModels.YourAccountViewModel),
                    EventToTrackName = "account_view",
                    PageName = "your account",
                    PageType = "account",
                },
                new TealiumPageEvent()
                {
                    ViewModelName = nameof(ViewModels.BuyTicketsConfirmationViewModel),
                    EventToTrackName = "purchase",
                    PageName = "purchase confirmation",
                    PageType = "order",
                },
                new TealiumPageEvent()
                {
                    ViewModelName = nameof(ViewModels.BuyConcessionsConfirmationViewModel),
                    EventToTrackName = "purchase",
                    PageName = "concessions confirmation",
                    PageType = "order",
                },
                new TealiumPageEvent()
                {
                    ViewModelName = nameof(ViewModels.AboutAppViewModel),
                    PageName = "about app",
                    PageType = "about lanrovo",
                },
                new TealiumPageEvent()
                {
                    ViewModelName = nameof(ViewModels.AppTrackingTransparencyViewModel),
                    PageName = "app tracking transparency",
                    PageType = "about lanrovo",
                },
                new TealiumPageEvent()
                {
                    ViewModelName = nameof(ViewModels.BuyGiftCardsViewModel),
                    PageName = "your gift cards",
                    PageType = "gift card",
                },
                new TealiumPageEvent()
                {
                    ViewModelName = nameof(ViewModels.ChangeSeatsViewModel),
                    PageName = "change seats",
                    PageType = "seat_map",
                },
                new TealiumPageEvent()
                {
                    ViewModelName = nameof(ViewModels.ChangePasswordViewModel),
                    PageName = "change password",
                    PageType = "account",
                },
                new TealiumPageEvent()
                {
                    ViewModelName = nameof(ViewModels.ChangeShippingAddressViewModel),
                    PageName = "change shipping address",
                    PageType = "account",
                },
                new TealiumPageEvent()
                {
                    ViewModelName = nameof(ViewModels.MFASMSSetupViewModel),
                    PageName = "add mfa text phone",
                    PageType = "account",
                },
                new TealiumPageEvent()
                {
                    ViewModelName = nameof(ViewModels.BuyConcessionsPurchaseViewModel),
                    PageName = "concessions checkout",
                    PageType = "cart",
                },
                new TealiumPageEvent()
                {
                    ViewModelName = nameof(ViewModels.BuyTicketsPurchaseViewModel),
                    PageName = "checkout",
                    PageType = "cart",
                },
                new TealiumPageEvent()
                {
                    ViewModelName = nameof(ViewModels.ContactUsViewModel),
                    PageName = "contact us",
                    PageType = "about lanrovo",
                },
                new TealiumPageEvent()
                {
                    ViewModelName = nameof(ViewModels.DelayBillingViewModel),
                    PageName = "delay billing",
                    PageType = "account",
                },
                new TealiumPageEvent()
                {
                    ViewModelName = nameof(ViewModels.GiftCardDetailViewModel),
                    PageName = "scan gift card",
                    PageType = "gift card",
                },
                new TealiumPageEvent()
                {
                    ViewModelName = nameof(ViewModels.SignInViewModel),
                    PageName = "sign in",
                    PageType = "account",
                },
                new TealiumPageEvent()
                {
                    ViewModelName = nameof(ViewModels.LoyaltyRewardsViewModel),
                    PageName = "all movie rewards",
                    PageType = "loyalty",
                },
                new TealiumPageEvent()
                {
                    ViewModelName = nameof(ViewModels.LoyaltyHistoryViewModel),
                    PageName = "movie rewards history",
                    PageType = "loyalty",
                },
                new TealiumPageEvent()
                {
                    ViewModelName = nameof(ViewModels.LoyaltyLinkViewModel),
                    PageName = "movie rewards link",
                    PageType = "loyalty",
                },
                new TealiumPageEvent()
                {
                    ViewModelName = nameof(ViewModels.LoyaltyOnlineCodeViewModel),
                    PageName = "movie rewards online code",
                    PageType = "loyalty",
                },
                new TealiumPageEvent()
                {
                    ViewModelName = nameof(ViewModels.LoyaltyRedeemViewModel),
                    PageName = "movie rewards redeemed",
                    PageType = "loyalty",
                },
                new TealiumPageEvent()
                {
                    ViewModelName = nameof(ViewModels.LoyaltyUnlockDirectionsViewModel),
                    PageName = "movie rewards unlock directions",
                    PageType = "loyalty",
                },
                new TealiumPageEvent()
                {
                    ViewModelName = nameof(ViewModels.LoyaltyShippableConfirmViewModel),
                    PageName = "movie rewards shippable reward confirm",
                    PageType = "loyalty",
                },
                new TealiumPageEvent()
                {
                    ViewModelName = nameof(ViewModels.LoyaltySweepstakesConfirmViewModel),
                    PageName = "movie rewards Sweepstakes Reward Confirm",
                    PageType = "loyalty",
                },
                new TealiumPageEvent()
                {
                    ViewModelName = nameof(ViewModels.MovieRewardsMembershipManagementViewModel),
                    PageName = "manage membership",
                    PageType = "account",
                },
                new TealiumPageEvent()
                {
                    ViewModelName = nameof(ViewModels.MoreViewModel),
                    PageName = "more",
                    PageType = "misc",
                },
                new TealiumPageEvent()
                {
                    ViewModelName = nameof(ViewModels.FAQListViewModel),
                    PageName = "movie club faq",
                    PageType = "loyalty",
                },
                new TealiumPageEvent()
                {
                    ViewModelName = nameof(ViewModels.FAQListViewModel),
                    PageName = "movie club lite faq",
                    PageType = "loyalty",
                },
                new TealiumPageEvent()
                {
                    ViewModelName = nameof(ViewModels.FAQListViewModel),
                    PageName = "movie club pause faq",
                    PageType = "loyalty",
                },
                new TealiumPageEvent()
                {
                    ViewModelName = nameof(ViewModels.MovieDetailViewModel),
                    EventToTrackName = "mdp_view",
                    PageName = "mdp",
                    PageType = "mdp",
                },
                new TealiumPageEvent()
                {
                    ViewModelName = nameof(ViewModels.MovieRewardsFAQViewModel),
                    PageName = "movie rewards faq",
                    PageType = "loyalty",
                },
                new TealiumPageEvent()
                {
                    ViewModelName = nameof(ViewModels.MovieRewardsInfoViewModel),
                    PageName = "movie rewards info",
                    PageType = "loyalty",
                },
                new TealiumPageEvent()
                {
                    ViewModelName = nameof(ViewModels.MoviesViewModel),
                    EventToTrackName = "movie_list_view",
                    PageName = "movies",
                    PageType = "movies",
                },
                new TealiumPageEvent()
                {
                    ViewModelName = nameof(ViewModels.MovieInfoPopupViewModel),
                    PageName = "movies quickview",
                    PageType = "movies",
                },
                new TealiumPageEvent()
                {
                    ViewModelName = nameof(ViewModels.AboutDetailViewModel),
                    PageName = "mpaa rating",
                    PageType = "about lanrovo",
                },
                new TealiumPageEvent()
                {
                    ViewModelName = nameof(ViewModels.NotificationsViewModel),
                    PageName = "notifications",
                    PageType = "misc",
                },
                new TealiumPageEvent()
                {
                    ViewModelName = nameof(ViewModels.OfflineViewModel),
                    PageName = "offline",
                    PageType = "misc",
                },
                new TealiumPageEvent()
                {
                    ViewModelName = nameof(ViewModels.OfflineRewardsViewModel),
                    PageName = "offline movie rewards",
                    PageType = "loyalty",
                },
                new TealiumPageEvent()
                {
                    ViewModelName = nameof(ViewModels.PlayTrailerViewModel),
                    PageName = "play trailer",
                    PageType = "movies",
                },
                new TealiumPageEvent()
                {
                    ViewModelName = nameof(ViewModels.AboutDetailViewModel),
                    PageName = "privacy policy",
                    PageType = "about lanrovo",
                },
                new TealiumPageEvent()
                {
                    ViewModelName = nameof(ViewModels.TransactionsViewModel),
                    PageName = "recurring payments",
                    PageType = "account",
                },
                new TealiumPageEvent()
                {
                    ViewModelName = nameof(ViewModels.RegisterViewModel),
                    PageName = "create account",
                    PageType = "account",
                },
                new TealiumPageEvent()
                {
                    ViewModelName = nameof(ViewModels.RegisterGiftCardViewModel),
                    PageName = "add a gift card",
                    PageType = "gift card",
                },
                new TealiumPageEvent()
                {
                    ViewModelName = nameof(ViewModels.ForgotPasswordViewModel),
                    PageName = "reset your password",
                    PageType = "account",
                },
                new TealiumPageEvent()
                {
                    ViewModelName = nameof(ViewModels.SubscriptionChangePlanViewModel),
                    PageName = "switch membership",
                    PageType = "loyalty",
                },
                new TealiumPageEvent()
                {
                    ViewModelName = nameof(ViewModels.SubscriptionPauseViewModel),
                    PageName = "pause membership",
                    PageType = "loyalty",
                },
                new TealiumPageEvent()
                {
                    ViewModelName = nameof(ViewModels.SubscriptionPauseConfirmationViewModel),
                    PageName = "pause membership confirmation",
                    PageType = "loyalty",
                },
                new TealiumPageEvent()
                {
                    ViewModelName = nameof(ViewModels.SubscriptionsChangeMembershipConfirmationViewModel),
                    PageName = "reactivate membership confirmation",
                    PageType = "loyalty",
                },
                new TealiumPageEvent()
                {
                    ViewModelName = nameof(ViewModels.AboutDetailViewModel),
                    PageName = "terms and conditions",
                    PageType = "about lanrovo",
                },
                new TealiumPageEvent()
                {
                    ViewModelName = nameof(ViewModels.TheaterHomeViewModel),
                    EventToTrackName = "theatre_view",
                    PageName = "local theatre",
                    PageType = "theatres",
                },
                new TealiumPageEvent()
                {
                    ViewModelName = nameof(ViewModels.TheatersViewModel),
                    PageName = "theatre listing",
                    PageType = "theatres",
                },
                new TealiumPageEvent()
                {
                    ViewModelName = nameof(ViewModels.ThemeSettingViewModel),
                    PageName = "theme setting",
                    PageType = "account",
                },
                new TealiumPageEvent()
                {
                    ViewModelName = nameof(ViewModels.ConcessionsConfirmationDetailViewModel),
                    PageName = "transaction details",
                    PageType = "order",
                },
                new TealiumPageEvent()
                {
                    ViewModelName = nameof(ViewModels.TicketConfirmationDetailViewModel),
                    PageName = "transaction details",
                    PageType = "order",
                },
                new TealiumPageEvent()
                {
                    ViewModelName = nameof(ViewModels.OmniSearchViewModel),
                    PageName = "search",
                    PageType = "search",
                },
                new TealiumPageEvent()
                {
                    ViewModelName = nameof(ViewModels.UpdateEmailViewModel),
                    PageName = "update email address",
                    PageType = "account",
                },
                new TealiumPageEvent()
                {
                    ViewModelName = nameof(ViewModels.UpdateProfileViewModel),
                    PageName = "edit profile",
                    PageType = "account",
                },
                new TealiumPageEvent()
                {
                    ViewModelName = nameof(ViewModels.TransactionsViewModel),
                    PageName = "all orders",
                    PageType = "account",
                },
                new TealiumPageEvent()
                {
                    ViewModelName = nameof(ViewModels.TransactionsViewModel),
                    PageName = "upcoming tickets and orders",
                    PageType = "account",
                },
                new TealiumPageEvent()
                {
                    ViewModelName = nameof(ViewModels.WatchListViewModel),
                    PageName = "watchlist",
                    PageType = "account",
                },
                new TealiumPageEvent()
                {
                    // custom event to track any clicking into the food/drinks from product cards
                    EventToTrackName = "food_and_drink",
                    PageName = "food and drink",
                    PageType = "cart",
                },
            };
        }
    }
}
