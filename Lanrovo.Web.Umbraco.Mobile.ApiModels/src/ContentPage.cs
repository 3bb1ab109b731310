namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// A site page found by the search.
    /// </summary>
    public class ContentPage
    {
        public string Url { get; set; }
    }
}
