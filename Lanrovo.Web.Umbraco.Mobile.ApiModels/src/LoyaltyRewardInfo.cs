namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// A customer's own copy of a catalog reward; Reward is null when the customer has none.
    /// </summary>
    public class LoyaltyRewardInfo
    {
        public LoyaltyCustomerReward Reward { get; set; }
    }
}
