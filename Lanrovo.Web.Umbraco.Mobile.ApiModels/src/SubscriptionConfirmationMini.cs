using Lanrovo.Framework.Enums.Subscriptions;
using System;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// Compact membership payment for history lists.
    /// </summary>
    public class SubscriptionConfirmationMini
    {
        public long Confirmation { get; set; }

        public DateTime TransactionDate { get; set; }

        public decimal MembershipPrice { get; set; }

        public PlanType PlanType { get; set; }

        /// <summary>
        /// Plan name from the server, shown for plan types the app has no label for.
        /// </summary>
        public string MembershipType { get; set; }
    }
}
