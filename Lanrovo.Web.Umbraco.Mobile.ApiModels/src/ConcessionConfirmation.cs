/*
 * Full confirmation of a concession order, extending PurchaseConfirmation with order, theater,
 * showtime and fulfillment details, item lines, coupons, refunds and membership savings.
 * SubscriptionsSaving, a title with an amount, is also declared here and is reused by
 * TicketConfirmation.
 */
using System;
using System.Collections.Generic;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    public class ConcessionConfirmation : PurchaseConfirmation
    {
        #region Constructors

        /// <summary>
        /// All four lists start empty, so callers can add to them or iterate without null checks;
        /// nothing stops a property from being set to null later.
        /// </summary>
        public ConcessionConfirmation()
        {
            SubscriptionsSavings = new List<SubscriptionsSaving>();
            ConcessionItems = new List<ConcessionItem>();
            Coupons = new List<Coupon>();
            Refunds = new List<RefundConfirmation>();
        }
        #endregion

        #region Properties

        public string OrderNumber { get; set; }

        public List<Coupon> Coupons { get; set; }

        public BasicTheater Theater { get; set; }

        public string Title { get; set; }

        public string MovieImageUrl { get; set; }

        public DateTime StartTime { get; set; }

        public int ShowTimeId { get; set; }

        public string ConcessionInstructionHeader { get; set; }

        public string ConcessionInstruction { get; set; }

        public decimal ConcessionsDeliveryFee { get; set; }

        public string ConcessionFulfillmentMessage { get; set; }

        public string ConcessionDeliveryMessage { get; set; }

        public List<ConcessionItem> ConcessionItems { get; set; }

        public List<SubscriptionsSaving> SubscriptionsSavings { get; set; }

        public int FulFillmentTypeId { get; set; }

        /// <summary>
        /// Non-nullable, so an unset pickup time reads as DateTime.MinValue.
        /// </summary>
        public DateTime PickupTime { get; set; }
        #endregion

        public List<RefundConfirmation> Refunds { get; set; }
    }

    public class SubscriptionsSaving
    {
        public string Title { get; set; }
        public decimal Amount { get; set; }
    }
}
