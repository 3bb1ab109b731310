using System.Collections.Generic;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    public class FeaturedScroller
    {
        public FeaturedScroller()
        {
            FeaturedMovies = new List<BasicMovie>();
        }

        public List<BasicMovie> FeaturedMovies { get; set; }
    }
}
