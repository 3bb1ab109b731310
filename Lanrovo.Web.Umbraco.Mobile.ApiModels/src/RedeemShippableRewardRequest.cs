namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    public class RedeemShippableRewardRequest
    {
        public int CustomerId { get; set; }

        public int RewardId { get; set; }

        public Address ShippingAddress { get; set; }

        /// <summary>
        /// True to keep the address as the customer's shipping address.
        /// </summary>
        public bool SaveShippingAddress { get; set; }
    }
}
