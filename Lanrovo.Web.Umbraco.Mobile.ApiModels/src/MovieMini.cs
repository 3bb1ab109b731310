namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// The home screen's hot movie panel.
    /// </summary>
    public class MovieMini
    {
        public int LanrovoId { get; set; }

        public string Title { get; set; }

        public string HiResMoviePosterUrl { get; set; }
    }
}
