using System.Collections.Generic;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// Result of MobileClient.OmniSearchResultsAsync: what matched the terms, one list per kind;
    /// lists start empty.
    /// </summary>
    public class OmniSearchResultsModel
    {
        public OmniSearchResultsModel()
        {
            Movies = new List<Movie>();
            Theaters = new List<BasicTheater>();
            Cities = new List<CityStateLocation>();
            Rewards = new List<LoyaltyReward>();
            ContentPages = new List<ContentPage>();
        }

        public List<Movie> Movies { get; set; }

        public List<BasicTheater> Theaters { get; set; }

        public List<CityStateLocation> Cities { get; set; }

        public List<LoyaltyReward> Rewards { get; set; }

        /// <summary>
        /// Site pages, opened by their Url.
        /// </summary>
        public List<ContentPage> ContentPages { get; set; }
    }
}
