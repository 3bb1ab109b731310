using System.Collections.Generic;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    public class ShowtimesByMovieId
    {
        public ShowtimesByMovieId()
        {
            ShowtimesByPrintType = new List<ShowtimesByPrintType>();
        }

        public int MovieId { get; set; }

        /// <summary>
        /// True when passes cannot be used for this movie.
        /// </summary>
        public bool PassRestricted { get; set; }

        public List<ShowtimesByPrintType> ShowtimesByPrintType { get; set; }

        public BxGyPromo BxGyPromo { get; set; }
    }
}
