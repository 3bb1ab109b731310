using Lanrovo.Framework.Enums.Loyalty;
using System;
using System.Collections.Generic;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// Compact customer reward for lists and the progress bar; Categories starts empty.
    /// </summary>
    public class LoyaltyCustomerRewardMini
    {
        public LoyaltyCustomerRewardMini()
        {
            Categories = new List<LoyaltyCategory>();
        }

        public int Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public RewardType Type { get; set; }

        public List<LoyaltyCategory> Categories { get; set; }

        public int RequiredPoints { get; set; }

        /// <summary>
        /// DateTime.MinValue when the reward does not expire.
        /// </summary>
        public DateTime ExpirationDate { get; set; }

        public string ImageUrlLandscapeSmall { get; set; }

        public string ImageUrlLandscapeLarge { get; set; }

        public bool IsUnlockable { get; set; }

        public bool HasBeenUnlocked { get; set; }

        public bool HasBeenRedeemed { get; set; }

        public bool IsOutOfQuantity { get; set; }

        public OutOfQuantityStatus OutOfQuantityStatus { get; set; }

        public string OnlineCode { get; set; }

        /// <summary>
        /// Shown in place of OnlineCode when there is no code.
        /// </summary>
        public string PrefixOnlineCode { get; set; }

        public string RedemptionInstructions { get; set; }
    }
}
