using System.Collections.Generic;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// All showtimes at one theater on one date; lists start empty.
    /// </summary>
    public class TheaterShowTimes
    {
        public TheaterShowTimes()
        {
            Movies = new List<BasicMovie>();
            ShowtimesByMovieIds = new List<ShowtimesByMovieId>();
            Discounts = new List<Discount>();
        }

        public List<BasicMovie> Movies { get; set; }

        public List<ShowtimesByMovieId> ShowtimesByMovieIds { get; set; }

        public List<Discount> Discounts { get; set; }
    }
}
