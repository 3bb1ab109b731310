using System.Collections.Generic;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// A page of rewards with the categories they fall in; lists start empty.
    /// </summary>
    public class LoyaltyRewardMini
    {
        public LoyaltyRewardMini()
        {
            RewardMinis = new List<LoyaltyCustomerRewardMini>();
            Categories = new List<LoyaltyCategory>();
        }

        public List<LoyaltyCustomerRewardMini> RewardMinis { get; set; }

        public List<LoyaltyCategory> Categories { get; set; }
    }
}
