using System.Collections.Generic;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// A customer's available and redeemed rewards, compact; lists start empty.
    /// </summary>
    public class LoyaltySummaryMini
    {
        public LoyaltySummaryMini()
        {
            AvailableRewards = new List<LoyaltyCustomerRewardMini>();
            RedeemedRewards = new List<LoyaltyCustomerRewardMini>();
        }

        public List<LoyaltyCustomerRewardMini> AvailableRewards { get; set; }

        public List<LoyaltyCustomerRewardMini> RedeemedRewards { get; set; }
    }
}
