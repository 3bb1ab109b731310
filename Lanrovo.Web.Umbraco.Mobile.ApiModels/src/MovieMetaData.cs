using System;
using System.Collections.Generic;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// A movie as listed in the movies tab, the watch list and recommendations; lists start empty.
    /// </summary>
    public class MovieMetaData
    {
        public MovieMetaData()
        {
            Genres = new List<string>();
            Ratings = new List<string>();
        }

        public int LanrovoId { get; set; }

        public string Title { get; set; }

        public string HiResMoviePosterUrl { get; set; }

        public string MpaaRating { get; set; }

        /// <summary>
        /// Minutes.
        /// </summary>
        public int RunTime { get; set; }

        public string Synopsis { get; set; }

        public string PrimaryMovieStill { get; set; }

        public Trailer PrimaryTrailer { get; set; }

        public DateTime ReleaseDate { get; set; }

        public List<string> Genres { get; set; }

        public List<string> Ratings { get; set; }

        public bool FlagVirtualReality { get; set; }

        public bool FlagAdvancedTickets { get; set; }

        public bool ThreeDFlag { get; set; }

        public bool XdFlag { get; set; }

        public bool ImaxFlag { get; set; }

        public bool GlobalFilmFlag { get; set; }

        public bool OpenCaptionFlag { get; set; }

        public bool ClosedCaptionFlag { get; set; }

        public bool DBoxFlag { get; set; }

        /// <summary>
        /// Button text on a watch list card; empty means the app's default.
        /// </summary>
        public string CTATextForWatchList { get; set; }

        public string ShowTimeInfo { get; set; }

        public string RecommendationText { get; set; }

        public TargetPage TargetPage { get; set; }
    }
}
