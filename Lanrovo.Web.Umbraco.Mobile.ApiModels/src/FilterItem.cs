namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// One choice in a movie filter category; Value is what is matched, DisplayName what is shown.
    /// </summary>
    public class FilterItem
    {
        public string Value { get; set; }

        public string DisplayName { get; set; }
    }
}
