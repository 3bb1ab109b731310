using System.Collections.Generic;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// A customer's available and redeemed rewards in full (the older form of LoyaltySummaryMini);
    /// a guest gets only AvailableRewards. Lists start empty.
    /// </summary>
    public class LoyaltySummaryv3
    {
        public LoyaltySummaryv3()
        {
            AvailableRewards = new List<LoyaltyCustomerReward>();
            RedeemedRewards = new List<LoyaltyCustomerReward>();
        }

        public List<LoyaltyCustomerReward> AvailableRewards { get; set; }

        public List<LoyaltyCustomerReward> RedeemedRewards { get; set; }
    }
}
