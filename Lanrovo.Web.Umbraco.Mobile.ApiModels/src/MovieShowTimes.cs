using System.Collections.Generic;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// One movie's showtimes at one theater, grouped by print type.
    /// </summary>
    public class MovieShowTimes
    {
        public MovieShowTimes()
        {
            Showtimes = new List<ShowtimesByPrintType>();
        }

        public BasicTheater Theater { get; set; }

        public List<ShowtimesByPrintType> Showtimes { get; set; }

        /// <summary>
        /// True when passes cannot be used for this movie.
        /// </summary>
        public bool PassRestricted { get; set; }
    }
}
