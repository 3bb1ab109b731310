namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    public class PromoAd
    {
        public string Title { get; set; }

        public string Text { get; set; }

        public string AltText { get; set; }

        public string ImageUrl { get; set; }

        /// <summary>
        /// Where a tap on the ad navigates.
        /// </summary>
        public string TargetUrl { get; set; }

        public string ButtonUrl { get; set; }
    }
}
