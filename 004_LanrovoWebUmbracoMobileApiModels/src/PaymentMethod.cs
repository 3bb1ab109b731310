namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// A customer's saved payment card, as shown for editing.
    /// </summary>
    public class PaymentMethod
    {
        /// <summary>
        /// The card number with all but the last digits hidden.
        /// </summary>
        public string CardNumberMasked { get; set; }
    }
}
