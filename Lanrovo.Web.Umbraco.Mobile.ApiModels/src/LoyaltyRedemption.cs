using System;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// One redemption of a reward by a customer. ShippingAddress and SweepstakesEntry are set only
    /// for shipped and sweepstakes rewards.
    /// </summary>
    public class LoyaltyRedemption
    {
        public int Id { get; set; }

        public int CustomerId { get; set; }

        public string Name { get; set; }

        public DateTime Date { get; set; }

        /// <summary>
        /// Points spent.
        /// </summary>
        public int Points { get; set; }

        public LoyaltyCustomerReward Reward { get; set; }

        public Address ShippingAddress { get; set; }

        public CustomerSweepstakesEntry SweepstakesEntry { get; set; }
    }
}
