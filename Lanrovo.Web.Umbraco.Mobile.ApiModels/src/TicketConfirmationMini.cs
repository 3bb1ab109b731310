using Lanrovo.Web.Umbraco.Mobile.ApiModels.Interfaces;
using System;
using System.Collections.Generic;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// Compact ticket confirmation for history lists; ShowtimeMinis starts empty.
    /// </summary>
    public class TicketConfirmationMini : IConfirmationMini
    {
        public TicketConfirmationMini()
        {
            ShowtimeMinis = new List<ConfirmationShowtimeMini>();
        }

        public long Confirmation { get; set; }

        public string Email { get; set; }

        public string OrderNumber { get; set; }

        public int TheaterId { get; set; }

        public string TheaterName { get; set; }

        public bool IsConcessionsEnabled { get; set; }

        /// <summary>
        /// True when this entry records a refund rather than a purchase.
        /// </summary>
        public bool IsRefund { get; set; }

        public DateTime TransactionDate { get; set; }

        public DateTime PickupTime { get; set; }

        public int PennyTransactionId { get; set; }

        public int FulFillmentTypeId { get; set; }

        public List<ConfirmationShowtimeMini> ShowtimeMinis { get; set; }
    }
}
