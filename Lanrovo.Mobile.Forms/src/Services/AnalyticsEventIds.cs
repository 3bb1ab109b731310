/*
 * Event identifiers for analytics, each a public static string. Most values repeat their field
 * name, but not all: UTMCampaign holds "FirebaseCampaign", and RestaurantModalClicK holds
 * "Restaurant Modal Click" with a normal final letter.
 */
namespace Lanrovo.Mobile.Forms.Services
{
    public static class AnalyticsEventIds
    {
        public static string FlashCardViewed = "FlashCardViewed";
        public static string FlashCardsCompleted = "FlashCardsCompleted";
        public static string FlashCardsSkipped = "FlashCardsSkipped";
        public static string MoviesByShowtimeSelected = "MoviesByShowtimeSelected";
        public static string WatchListAdded = "WatchListAdded";
        public static string WatchListRemoved = "WatchListRemoved";
        public static string RewardProgressBarRewardSelected = "RewardProgressBarRewardSelected";
        public static string RewardProgressBarViewAll = "RewardProgressBarViewAll";
        public static string RewardRedeemed = "RewardRedeemed";
        public static string UTMCampaign = "FirebaseCampaign";
        public static string AppTrackingOptedIn = "AppTrackingOptedIn";
        public static string AppTrackingOptedOut = "AppTrackingOptedOut";
        public static string SIATUpsell = "SIATUpsell";
        /// <summary>
        /// The category of similar name in AnalyticsCategory is the singular "ChangeSeat"; the two
        /// are separate strings.
        /// </summary>
        public static string ChangeSeats = "ChangeSeats";
        public static string HotMovieViewDisplayed = "HotMovieViewDisplayed";
        /// <summary>
        /// From here the values change style, using spaced words, lowercase single words and, for
        /// MembershipIdentified, snake_case. An identifier therefore cannot be derived from its
        /// field name and must be copied exactly.
        /// </summary>
        public static string NavigationClick = "Navigation Click";
        public static string NotificationReceived = "Notification Received";
        public static string NotificationViewed = "Notification Viewed";
        public static string Click = "click";
        public static string Impression = "impression";
        public static string RestaurantModalClicK = "Restaurant Modal Click";
        public static string RestaurantModalPresented = "Restaurant Modal Presented";
        public static string MembershipIdentified = "membership_identified";
        public static string Scroll = "scroll";
    }
}
