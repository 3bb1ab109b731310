using System.Collections.Generic;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    public class TheaterSearchResults
    {
        public TheaterSearchResults()
        {
            Theaters = new List<BasicTheater>();
        }

        public List<BasicTheater> Theaters { get; set; }
    }
}
