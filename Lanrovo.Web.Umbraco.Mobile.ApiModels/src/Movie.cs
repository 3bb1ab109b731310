using System;
using System.Collections.Generic;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// Full movie details for the movie page; lists start empty.
    /// </summary>
    public class Movie : BasicMovie
    {
        public Movie()
        {
            Genres = new List<string>();
            Cast = new List<string>();
            Directors = new List<string>();
            Distributors = new List<string>();
            CastMembers = new List<CastMember>();
            MovieStills = new List<string>();
            Trailers = new List<Trailer>();
        }

        /// <summary>
        /// Null when the release date is unknown.
        /// </summary>
        public DateTime? OpenDate { get; set; }

        public List<string> Genres { get; set; }

        public List<string> Cast { get; set; }

        public List<string> Directors { get; set; }

        public List<string> Distributors { get; set; }

        public List<CastMember> CastMembers { get; set; }

        /// <summary>
        /// Image URLs.
        /// </summary>
        public List<string> MovieStills { get; set; }

        public List<Trailer> Trailers { get; set; }

        /// <summary>
        /// Shown in place of Synopsis for virtual-reality titles.
        /// </summary>
        public string VrSummary { get; set; }

        public string VrHowDoesItWork { get; set; }
    }
}
