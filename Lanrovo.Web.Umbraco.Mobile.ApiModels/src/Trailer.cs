namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    public class Trailer
    {
        public string Name { get; set; }

        public string Url { get; set; }

        /// <summary>
        /// True when Url is a YouTube link rather than a video file.
        /// </summary>
        public bool IsYoutube { get; set; }
    }
}
