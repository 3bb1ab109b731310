using System;
using System.Collections.Generic;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// One refund on an order: what was refunded and how it was paid back; lists start empty.
    /// </summary>
    public class RefundConfirmation
    {
        public RefundConfirmation()
        {
            Payments = new List<Payment>();
            Coupons = new List<Coupon>();
            Showtimes = new List<ConfirmationShowtime>();
            ConcessionItems = new List<ConcessionItem>();
        }

        public DateTime RefundDate { get; set; }

        /// <summary>
        /// Amount refunded, tax included.
        /// </summary>
        public decimal RefundTotal { get; set; }

        public decimal RefundTax { get; set; }

        public decimal PremiumUpcharge { get; set; }

        public List<Payment> Payments { get; set; }

        public List<Coupon> Coupons { get; set; }

        /// <summary>
        /// Refunded tickets and food, per showtime (ticket orders).
        /// </summary>
        public List<ConfirmationShowtime> Showtimes { get; set; }

        /// <summary>
        /// Refunded food (food-only orders).
        /// </summary>
        public List<ConcessionItem> ConcessionItems { get; set; }
    }
}
