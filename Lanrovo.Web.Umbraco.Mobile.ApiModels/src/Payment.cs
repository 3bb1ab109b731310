namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// One payment on an order; a membership credit payment has Credits above zero.
    /// </summary>
    public class Payment
    {
        /// <summary>
        /// Card brand or tender name, such as "Visa" or "Refund".
        /// </summary>
        public string PaymentType { get; set; }

        public decimal Amount { get; set; }

        public int Credits { get; set; }

        /// <summary>
        /// Masked card number.
        /// </summary>
        public string CardNumber { get; set; }
    }
}
