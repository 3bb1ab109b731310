using System.Collections.Generic;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    public class FeaturedMoviesModel
    {
        public FeaturedMoviesModel()
        {
            Movies = new List<BasicMovie>();
        }

        public List<BasicMovie> Movies { get; set; }
    }
}
