namespace Lanrovo.Mobile.Forms.Services
{
    /// <summary>
    /// Parameter names of the reward events (redeemed, progress bar reward selected).
    /// </summary>
    public static class AnalyticsRewardParams
    {
        public const string RewardId = "reward_id";
        public const string RewardName = "reward_name";
        public const string InvokedFrom = "invoked_from";
        public const string RewardCategory = "reward_category";
        public const string PointValue = "point_value";
        public const string Date = "date";
    }

    /// <summary>
    /// Parameter names of the flash card events.
    /// </summary>
    public static class AnalyticsFlashCardsParams
    {
        public const string CardTitle = "card_title";
        public const string CardViewed = "card_viewed";
        public const string AppVersion = "app_version";
        public const string TimeSpentInMs = "time_spent_in_ms";
    }

    /// <summary>
    /// Parameter names of the hot movie view events.
    /// </summary>
    public static class AnalyticsHotMovieParams
    {
        public const string PageName = "page_name";
        public const string EventType = "event_type";
        public const string MovieTitle = "movie_title";
    }

    /// <summary>
    /// Parameter names of the home page click and scroll events.
    /// </summary>
    public static class AnalyticsHomePageParams
    {
        public const string ElementName = "element_name";
    }

    /// <summary>
    /// Parameter names of the recommended movie click events.
    /// </summary>
    public static class AnalyticsRecommendedMovieParams
    {
        public const string ElementName = "element_name";
    }

    /// <summary>
    /// Parameter names of the membership_identified event. The class name keeps the callers'
    /// spelling (Mebership).
    /// </summary>
    public static class AnalyticsMebershipIdentifiedParams
    {
        public const string MembershipStatus = "membership_status";
    }
}
