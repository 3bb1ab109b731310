using System;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// The membership's billing card and next charge.
    /// </summary>
    public class ManageMembershipInfo
    {
        /// <summary>
        /// Card brand, such as "VISA".
        /// </summary>
        public string BillingPaymentType { get; set; }

        public string BillingPaymentName { get; set; }

        /// <summary>
        /// Last digits of the card; the app pads it with '*'.
        /// </summary>
        public string BillingPaymentNumber { get; set; }

        public decimal NextBillingAmount { get; set; }

        public string DiscountDescription { get; set; }

        /// <summary>
        /// DateTime.MinValue when there is no discount period.
        /// </summary>
        public DateTime DiscountPeriodStartDate { get; set; }

        public DateTime DiscountPeriodEndDate { get; set; }
    }
}
