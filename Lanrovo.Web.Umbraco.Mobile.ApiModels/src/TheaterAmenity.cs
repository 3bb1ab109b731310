namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    public class TheaterAmenity
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public string LargePhotoUrl { get; set; }

        /// <summary>
        /// Image for the amenity's detail popup; empty when it has none.
        /// </summary>
        public string LargeModalPhotoUrl { get; set; }
    }
}
