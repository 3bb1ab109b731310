/*
 * Per-customer counts of loyalty points, redeemed rewards, credits and tickets, plus expiration
 * messages; ExpirationMessages is not initialized, so it starts null.
 */
using System.Collections.Generic;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    public class AccountSummary
    {
        public int CustomerId { get; set; }
        public int LoyaltyPoints { get; set; }
        public int RedeemedRewardsCount { get; set; }
        public int CreditsCount { get; set; }
        public int TicketsCount { get; set; }
        public List<ExpirationMessage> ExpirationMessages { get; set; }
    }
}
