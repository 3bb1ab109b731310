namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// Result of CustomerClient.PurchaseHistory; nothing reads its contents.
    /// </summary>
    public class PurchaseConfirmationHistory
    {
    }
}
