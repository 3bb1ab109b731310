using Lanrovo.Framework.Enums.Subscriptions;
using System;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// Confirmation of a membership purchase or renewal.
    /// </summary>
    public class SubscriptionConfirmation : PurchaseConfirmation
    {
        public PlanType PlanType { get; set; }

        /// <summary>
        /// Plan name from the server, shown for plan types the app has no label for.
        /// </summary>
        public string MembershipType { get; set; }

        public string MembershipDescription { get; set; }

        public decimal MembershipPrice { get; set; }

        public string TaxDescription { get; set; }

        public DateTime NextBillingDate { get; set; }

        public int ProductId { get; set; }

        public string ProductName { get; set; }

        public bool IsPromoCode { get; set; }

        public string PromoCode { get; set; }

        public decimal PromoDiscountAmount { get; set; }

        public string DiscountDescription { get; set; }

        public string DiscountDetailMessage { get; set; }

        /// <summary>
        /// DateTime.MinValue when there is no discount period.
        /// </summary>
        public DateTime DiscountPeriodStartDate { get; set; }

        /// <summary>
        /// The end of the discount period (the name's spelling is the wire name).
        /// </summary>
        public DateTime DiscountPeriodEndtDate { get; set; }
    }
}
