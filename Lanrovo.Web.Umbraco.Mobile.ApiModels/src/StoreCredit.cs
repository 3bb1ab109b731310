namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// Store credit from one refunded order, which can be refunded to the original card instead.
    /// </summary>
    public class StoreCredit
    {
        public decimal Amount { get; set; }

        /// <summary>
        /// Card of the original payment (masked).
        /// </summary>
        public string CardNumber { get; set; }

        public string OriginalTransactionConfirmationNumber { get; set; }

        public string RefundToOriginalDescription { get; set; }

        public string RefundProcessingInfo { get; set; }

        public string RefundErrorNotificationMessage { get; set; }
    }
}
