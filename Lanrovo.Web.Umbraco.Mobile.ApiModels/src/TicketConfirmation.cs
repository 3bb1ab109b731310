/*
 * Models a completed ticket order. TicketConfirmation extends PurchaseConfirmation with theater, a
 * list of ConfirmationShowtime, coupons, refunds, fees, savings, instructions and special-event
 * data, and implements IConfirmationMini so it can be used where that interface is expected. Each
 * ConfirmationShowtime groups its tickets, print attributes, discount and concession items.
 * ConfirmationShowtimeMini is a list-free summary of a showing, with seats, concessions and ticket
 * count reduced to strings and a number. All members are settable data; the only logic is list
 * initialization in the constructors.
 */
using Lanrovo.Framework.Enums.Showtime;
using Lanrovo.Web.Umbraco.Mobile.ApiModels.Interfaces;
using System;
using System.Collections.Generic;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// Full ticket order confirmation; all lists start empty.
    /// </summary>
    public class TicketConfirmation : PurchaseConfirmation, IConfirmationMini
    {
        #region Constructors

        public TicketConfirmation()
        {
            // Only these lists are initialized; Theater, SpecialEvent and the Message properties
            // stay null until set.
            Showtimes = new List<ConfirmationShowtime>();
            Coupons = new List<Coupon>();
            Refunds = new List<RefundConfirmation>();
            SubscriptionsSavings = new List<SubscriptionsSaving>();
        }

        #endregion

        #region Properties

        public string OrderNumber { get; set; }

        public BasicTheater Theater { get; set; }

        public List<ConfirmationShowtime> Showtimes { get; set; }

        public List<Coupon> Coupons { get; set; }

        /// <summary>
        /// Partial refunds applied to this order.
        /// </summary>
        public List<RefundConfirmation> Refunds { get; set; }

        public int PennyTransactionId { get; set; }

        /// <summary>
        /// DateTime.MinValue when the order has no food pickup.
        /// </summary>
        public DateTime PickupTime { get; set; }

        public int FulFillmentTypeId { get; set; }

        /// <summary>
        /// A stored total; nothing here computes it from OnlineFeeListPrice and the ticket count.
        /// </summary>
        public decimal OnlineFeeSubTotal { get; set; }

        /// <summary>
        /// Online fee per ticket.
        /// </summary>
        public decimal OnlineFeeListPrice { get; set; }

        /// <summary>
        /// ConcessionsDeliveryFee and PremiumUpcharge are separate stored amounts, and no code here
        /// adds them into OnlineFeeSubTotal.
        /// </summary>
        public decimal ConcessionsDeliveryFee { get; set; }

        public decimal PremiumUpcharge { get; set; }

        public decimal DiscountDaySavingsAmount { get; set; }

        public string DiscountDaySavingsTitle { get; set; }

        /// <summary>
        /// Total saved through a membership.
        /// </summary>
        public decimal SubscriptionSavings { get; set; }

        /// <summary>
        /// Per-item breakdown, independent of the single SubscriptionSavings total above, which is
        /// not recomputed from it.
        /// </summary>
        public List<SubscriptionsSaving> SubscriptionsSavings { get; set; }

        public string SubscriptionsSavingsHeaderText { get; set; }

        public Message SubscriptionsTierProgressMessage { get; set; }

        public string ConcessionInstructionHeader { get; set; }

        public string ConcessionInstruction { get; set; }

        /// <summary>
        /// Text at the top of the confirmation; the app fills in a default when it is blank.
        /// </summary>
        public string ConfirmationDescription { get; set; }

        public string PaymentDescription { get; set; }

        public Message TheaterSpecificInstructions { get; set; }

        /// <summary>
        /// True when the order is for a special event; SpecialEvent then holds its texts.
        /// </summary>
        public bool IsSpecialEvent { get; set; }

        public SpecialEvent SpecialEvent { get; set; }

        #endregion
    }

    /// <summary>
    /// One showtime within a ticket order, with its tickets, print attributes, discount and any
    /// concession items; the mutual region holds auditorium, fulfillment and linking fields.
    /// </summary>
    public class ConfirmationShowtime
    {
        #region Constructors

        /// <summary>
        /// All three lists start empty; Discount stays null unless set.
        /// </summary>
        public ConfirmationShowtime()
        {
            PrintAttributes = new List<PrintAttribute>();
            Tickets = new List<ConfirmationTicket>();
            ConcessionItems = new List<ConcessionItem>();
        }

        #endregion

        #region Properties

        #region ticket

        public string Title { get; set; }

        public DateTime StartTime { get; set; }

        public string PrintType { get; set; }

        public List<PrintAttribute> PrintAttributes { get; set; }

        public List<ConfirmationTicket> Tickets { get; set; }

        public Discount Discount { get; set; }

        /// <summary>
        /// A stored amount; nothing here sums it from the ticket prices.
        /// </summary>
        public decimal TotalDiscountAmount { get; set; }

        public bool IsVr { get; set; }

        public string VrArrivalTimeShort { get; set; }

        public string MovieImageUrl { get; set; }

        public string MovieStillLargeImageUrl { get; set; }
        #endregion

        #region concession
        public List<ConcessionItem> ConcessionItems { get; set; }
        #endregion
        #region mutual
        public int MovieId { get; set; }

        public int AuditoriumNumber { get; set; }

        public string AuditoriumName { get; set; }

        public string ConcessionFulfillmentMessage { get; set; }

        public string ConcessionDeliveryMessage { get; set; }

        public int ShowTimeId { get; set; }

        public string Genre { get; set; }

        public string Rating { get; set; }

        /// <summary>
        /// 0 unless set, because int fields default to zero.
        /// </summary>
        public int LinkedShowTimeId { get; set; }
        #endregion

        #endregion
    }

    /// <summary>
    /// Has no constructor and no lists; SeatsString, ConcessionsString and a single
    /// ConcessionImageUrl stand in for ConfirmationShowtime's collections.
    /// </summary>
    public class ConfirmationShowtimeMini
    {
        #region Ticket and Concession properties

        public string Title { get; set; }

        public DateTime StartTime { get; set; }

        public string PrintType { get; set; }

        public bool IsVr { get; set; }

        public string VrArrivalTimeShort { get; set; }

        public string MovieImageUrl { get; set; }

        public string MovieStillLargeImageUrl { get; set; }

        public string ConcessionsString { get; set; }

        public string ConcessionImageUrl { get; set; }

        public string SeatsString { get; set; }

        public int MovieId { get; set; }

        public string Genre { get; set; }

        public string AuditoriumName { get; set; }

        public string ConcessionFulfillmentMessage { get; set; }

        public string ConcessionDeliveryMessage { get; set; }

        public int ShowTimeId { get; set; }

        public int LinkedShowTimeId { get; set; }
        #endregion

        #region Ticket properties

        /// <summary>
        /// A stored count; nothing here derives it from SeatsString.
        /// </summary>
        public int TotalTickets { get; set; }

        #endregion
    }
}
