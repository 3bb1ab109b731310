using System.Collections.Generic;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// One page of a customer's purchase history; lists start empty.
    /// </summary>
    public class PurchaseHistoryMini
    {
        public PurchaseHistoryMini()
        {
            TicketConfirmationMinis = new List<TicketConfirmationMini>();
            ConcessionConfirmationMinis = new List<ConcessionConfirmationMini>();
            SubscriptionConfirmationMinis = new List<SubscriptionConfirmationMini>();
        }

        public List<TicketConfirmationMini> TicketConfirmationMinis { get; set; }

        public List<ConcessionConfirmationMini> ConcessionConfirmationMinis { get; set; }

        public List<SubscriptionConfirmationMini> SubscriptionConfirmationMinis { get; set; }
    }
}
