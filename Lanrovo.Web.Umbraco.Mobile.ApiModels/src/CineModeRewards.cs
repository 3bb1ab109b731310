/*
 * Bundles what recording cine mode usage returns: points earned, the loyalty outcome and message,
 * and any rewards granted.
 */
using System.Collections.Generic;

using Lanrovo.Framework.Enums.Loyalty;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    public class CineModeRewards
    {
        public int LoyaltyPointsEarned { get; set; }

        public AddLoyaltyPointsResultType Result { get; set; }

        public List<CineModeReward> Rewards { get; set; }

        public LoyaltyResultMessage LoyaltyResultMessage { get; set; }

        public CineModeRewards()
        {
            // Starts empty so callers can add rewards without a null check.
            Rewards = new List<CineModeReward>();
        }
    }
}
