namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// A city the search matched; State is the two-letter code.
    /// </summary>
    public class CityStateLocation
    {
        public string City { get; set; }

        public string State { get; set; }
    }
}
