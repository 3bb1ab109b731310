/*
 * Gathers what the account page shows for one customer: tickets, purchase history, rewards and
 * gift cards.
 */
using System.Collections.Generic;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    public class MyLanrovoPageModel
    {
        public Customer Customer { get; set; }
        public List<TicketConfirmation> Tickets { get; set; }
        public List<TicketConfirmation> PurchaseHistory { get; set; }
        public List<CineModeReward> Rewards { get; set; }
        public List<GiftCard> GiftCards { get; set; }

        /// <summary>
        /// Every list starts empty so a customer without data yields empty collections; Customer
        /// alone stays null until set.
        /// </summary>
        public MyLanrovoPageModel()
        {
            Tickets = new List<TicketConfirmation>();
            PurchaseHistory = new List<TicketConfirmation>();
            Rewards = new List<CineModeReward>();
            GiftCards = new List<GiftCard>();
        }
    }
}
