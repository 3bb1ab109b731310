namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// Asks to pay a store credit back to the card of the original order.
    /// </summary>
    public class RefundStoreCreditRequest
    {
        public int CustomerId { get; set; }

        public string OriginalTransactionConfirmationNumber { get; set; }
    }
}
