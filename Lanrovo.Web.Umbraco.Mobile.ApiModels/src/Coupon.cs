/*
 * A coupon applied to an order: title, amount and promo code.
 */
namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    public class Coupon
    {
        public string Title { get; set; }

        public decimal Amount { get; set; }

        public string PromoCode { get; set; }
    }
}
