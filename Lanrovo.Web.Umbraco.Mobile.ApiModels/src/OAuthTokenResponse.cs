namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// Type of HttpServiceClient.OAuthToken; nothing reads its contents.
    /// </summary>
    public class OAuthTokenResponse
    {
    }
}
