namespace Lanrovo.Mobile.Forms.Services
{
    /// <summary>
    /// Names of the custom performance traces passed to IFirebasePerformance.StartTrace.
    /// </summary>
    public static class FirebasePerformanceCustomTrace
    {
        public const string LoadTimeHomeTab = "load_time_home_tab";
        public const string LoadTimeMoviesTab = "load_time_movies_tab";
        public const string LoadTimeRewardsTab = "load_time_rewards_tab";
        public const string LoadTimeTheatresTab = "load_time_theatres_tab";
        public const string LoadTimeTheaterHome = "load_time_theater_home";
        public const string LoadTimeMovieRewardsInfo = "load_time_movie_rewards_info";
    }
}
