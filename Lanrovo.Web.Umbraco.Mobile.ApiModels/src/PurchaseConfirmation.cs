using System;
using System.Collections.Generic;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// What every purchase confirmation (tickets, food, membership) has in common.
    /// </summary>
    public class PurchaseConfirmation
    {
        public PurchaseConfirmation()
        {
            Payments = new List<Payment>();
        }

        public long Confirmation { get; set; }

        public string Email { get; set; }

        /// <summary>
        /// Zero when the order has no separate transaction id; the confirmation number stands in.
        /// </summary>
        public long TransactionId { get; set; }

        public DateTime TransactionDate { get; set; }

        public DateTime RefundDate { get; set; }

        /// <summary>
        /// Total charged, tax included.
        /// </summary>
        public decimal Amount { get; set; }

        public decimal Tax { get; set; }

        /// <summary>
        /// True when this confirmation records a refund rather than a purchase.
        /// </summary>
        public bool IsRefund { get; set; }

        public List<Payment> Payments { get; set; }

        public LoyaltyConfirmation LoyaltyConfirmation { get; set; }

        /// <summary>
        /// Notice shown on the confirmation; null when there is none.
        /// </summary>
        public Bulletin Bulletin { get; set; }

        public string CardVerificationMessage { get; set; }
    }
}
