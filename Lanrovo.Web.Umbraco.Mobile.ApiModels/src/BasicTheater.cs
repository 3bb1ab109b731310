using System.Collections.Generic;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    public class BasicTheater
    {
        public BasicTheater()
        {
            TheaterImages = new List<TheaterImage>();
        }

        public int Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string AddressLine1 { get; set; }

        public string AddressLine2 { get; set; }

        public string City { get; set; }

        public string StateAbbreviation { get; set; }

        public string ZipCode { get; set; }

        public string Phone { get; set; }

        public string Email { get; set; }

        public float Latitude { get; set; }

        public float Longitude { get; set; }

        /// <summary>
        /// Miles from the searched location, as the server computed it.
        /// </summary>
        public double Distance { get; set; }

        public bool IsConcessionsEnabled { get; set; }

        public List<TheaterImage> TheaterImages { get; set; }

        /// <summary>
        /// Link shown on the expanded-menu and bar amenities.
        /// </summary>
        public string TheaterAmenityExternalUrl { get; set; }
    }
}
