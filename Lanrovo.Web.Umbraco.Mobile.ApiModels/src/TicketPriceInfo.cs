using System.Collections.Generic;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// Ticket prices of one showtime, plus the figures for the membership savings estimate.
    /// </summary>
    public class TicketPriceInfo
    {
        public TicketPriceInfo()
        {
            TicketPrices = new List<TicketPricev2>();
        }

        public List<TicketPricev2> TicketPrices { get; set; }

        /// <summary>
        /// Null when no discount applies.
        /// </summary>
        public Discount Discount { get; set; }

        public bool ShowEstimatedSavings { get; set; }

        /// <summary>
        /// How many tickets a member price can apply to.
        /// </summary>
        public int MaxTicketsForSaving { get; set; }

        /// <summary>
        /// Highest ticket price counted in the savings estimate.
        /// </summary>
        public decimal MaxTicketPrice { get; set; }

        public decimal SubscriptionsTicketPrice { get; set; }

        /// <summary>
        /// Online fee per ticket.
        /// </summary>
        public decimal OnlineWebSurcharge { get; set; }
    }
}
