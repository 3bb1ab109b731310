namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// A showtime starting soon at a theater, with its movie.
    /// </summary>
    public class GoNowShowtime
    {
        public int LanrovoId { get; set; }

        public string Title { get; set; }

        public string HiResMoviePosterUrl { get; set; }

        public BasicMovie Movie { get; set; }

        public BasicShowtime Showtime { get; set; }
    }
}
