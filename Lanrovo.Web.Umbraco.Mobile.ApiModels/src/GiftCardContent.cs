namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// The "buy a gift card" panel text and image.
    /// </summary>
    public class GiftCardContent
    {
        public string Title { get; set; }

        public string Content { get; set; }

        public string ImageUrl { get; set; }
    }
}
