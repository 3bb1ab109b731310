namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// Result of LoyaltyClient.GetPointsHistory; nothing reads its contents.
    /// </summary>
    public class PointsHistory
    {
    }
}
