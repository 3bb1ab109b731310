namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    // Numbering assumed; the client and the backend stand-in share it.
    /// <summary>
    /// The page a recommended movie is meant for (MovieMetaData.TargetPage).
    /// </summary>
    public enum TargetPage
    {
        HomePage
    }
}
