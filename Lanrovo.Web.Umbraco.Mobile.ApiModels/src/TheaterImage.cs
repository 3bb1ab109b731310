namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    public class TheaterImage
    {
        public string Name { get; set; }

        public string LargeTheaterImageUrl { get; set; }
    }
}
