using System.Collections.Generic;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// One page of redemptions; RedemptionsCount is the total across all pages.
    /// </summary>
    public class LoyaltyRedemptionHistory
    {
        public LoyaltyRedemptionHistory()
        {
            RedemptionHistory = new List<LoyaltyRedemption>();
        }

        public List<LoyaltyRedemption> RedemptionHistory { get; set; }

        public int RedemptionsCount { get; set; }
    }
}
