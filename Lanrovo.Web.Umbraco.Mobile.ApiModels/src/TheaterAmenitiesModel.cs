using System.Collections.Generic;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    public class TheaterAmenitiesModel
    {
        public TheaterAmenitiesModel()
        {
            Amenities = new List<TheaterAmenity>();
        }

        public List<TheaterAmenity> Amenities { get; set; }
    }
}
