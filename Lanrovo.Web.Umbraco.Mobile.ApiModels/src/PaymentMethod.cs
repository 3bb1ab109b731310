namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// A customer's saved payment card, as shown for editing. Sent back, encrypted, as the body of
    /// UpdatePaymentMethod with the full number and security code filled in.
    /// </summary>
    public class PaymentMethod
    {
        public int CustomerId { get; set; }

        /// <summary>
        /// Card brand, such as "VISA", "MASTERCARD", "DISCOVER" or "AMERICANEXPRESS".
        /// </summary>
        public string CardType { get; set; }

        /// <summary>
        /// The card number with all but the last digits hidden.
        /// </summary>
        public string CardNumberMasked { get; set; }

        /// <summary>
        /// The full number, digits only; set only when sending a new card.
        /// </summary>
        public string CardNumber { get; set; }

        /// <summary>
        /// 1 to 12.
        /// </summary>
        public int ExpirationMonth { get; set; }

        /// <summary>
        /// Four digits.
        /// </summary>
        public int ExpirationYear { get; set; }

        public string BillingZipCode { get; set; }

        /// <summary>
        /// Set only when sending a new card; never returned.
        /// </summary>
        public string CardSecurityCode { get; set; }
    }
}
