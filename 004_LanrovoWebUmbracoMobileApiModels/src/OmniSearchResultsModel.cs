namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// Result of MobileClient.OmniSearchResultsAsync; nothing reads its contents yet.
    /// </summary>
    public class OmniSearchResultsModel
    {
    }
}
