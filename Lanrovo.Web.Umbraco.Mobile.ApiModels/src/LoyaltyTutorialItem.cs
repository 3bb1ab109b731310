namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// One item of MainLoyaltyTutorialPage; nothing reads its contents.
    /// </summary>
    public class LoyaltyTutorialItem
    {
    }
}
