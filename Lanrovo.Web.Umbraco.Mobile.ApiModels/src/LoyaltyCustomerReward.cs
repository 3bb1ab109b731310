using Lanrovo.Framework.Enums.Loyalty;
using System;
using System.Collections.Generic;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// A catalog reward as one customer sees it: whether it is unlocked or redeemed, and the texts
    /// of every redemption step. Lists start empty.
    /// </summary>
    public class LoyaltyCustomerReward : LoyaltyReward
    {
        public LoyaltyCustomerReward()
        {
            Categories = new List<LoyaltyCategory>();
            ProgressSteps = new List<RewardProgressStep>();
        }

        public RewardType Type { get; set; }

        public List<LoyaltyCategory> Categories { get; set; }

        public int RequiredPoints { get; set; }

        /// <summary>
        /// DateTime.MinValue when the reward does not expire.
        /// </summary>
        public DateTime ExpirationDate { get; set; }

        /// <summary>
        /// Last day the reward is offered.
        /// </summary>
        public DateTime EndDate { get; set; }

        /// <summary>
        /// Days a ticket reward stays valid after redemption; zero means the app's default.
        /// </summary>
        public int TicketRewardExpirationDays { get; set; }

        public DateTime DateRedeemed { get; set; }

        public string ImageUrlLandscapeSmall { get; set; }

        public string ImageUrlLandscapeLarge { get; set; }

        public string LinkUrl { get; set; }

        public bool IsUnlockable { get; set; }

        public bool HasBeenUnlocked { get; set; }

        public bool HasBeenRedeemed { get; set; }

        public bool CanRedeemAgain { get; set; }

        public bool IsOutOfQuantity { get; set; }

        public OutOfQuantityStatus OutOfQuantityStatus { get; set; }

        public bool IsAgeRestricted { get; set; }

        public int MinimumAge { get; set; }

        public bool AllowSharing { get; set; }

        public string OnlineCode { get; set; }

        /// <summary>
        /// Shown in place of OnlineCode when there is no code.
        /// </summary>
        public string PrefixOnlineCode { get; set; }

        public bool RenderQrCode { get; set; }

        public string RedemptionInstructions { get; set; }

        public string RedeemPreStateText { get; set; }

        public string RedeemPostStateText { get; set; }

        public string UnlockInstructions { get; set; }

        public List<RewardProgressStep> ProgressSteps { get; set; }

        public string RewardInstructions { get; set; }

        public string RewardConfirmation { get; set; }

        public string LegalText { get; set; }

        public string ShippingInstructions { get; set; }

        public string ShippingConfirmation { get; set; }

        public string TicketRedeemedHeadline { get; set; }

        public string TicketRedeemedSubHeadline { get; set; }
    }
}
