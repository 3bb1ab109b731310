/*
 * A CineModeReward with two device-side fields that CineMode stores in per-reward JSON files.
 * GetRewardCounts treats a missing Viewed value as unviewed and reports the latest Saved value
 * among unviewed rewards.
 */
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using System;

namespace Lanrovo.Mobile.Forms
{
    public class LocalCineModeReward : CineModeReward
    {
        public DateTime? Viewed { get; set; }
        /// <summary>
        /// FromCineModeReward stamps UtcNow here; an instance built any other way keeps MaxValue
        /// unless it is assigned.
        /// </summary>
        public DateTime Saved { get; set; } = DateTime.MaxValue;

        /// <summary>
        /// Viewed stays null, so every freshly copied reward counts as unviewed until
        /// MarkRewardsViewed saves it again.
        /// </summary>
        public static LocalCineModeReward FromCineModeReward(CineModeReward reward)
        {
            return new LocalCineModeReward
            {
                Id = reward.Id,
                Type = reward.Type,
                CouponCode = reward.CouponCode,
                Description = reward.Description,
                PictureHighResUrl = reward.PictureHighResUrl,
                PictureLowResUrl = reward.PictureLowResUrl,
                ExpirationDate = reward.ExpirationDate,
                BarCodeUrl = reward.BarCodeUrl,
                ThirdPartyLinkUrl = reward.ThirdPartyLinkUrl,
                EarnedDate = reward.EarnedDate,
                QuantityUnused = reward.QuantityUnused,
                DisclaimerHtml = reward.DisclaimerHtml,
                Saved = DateTime.UtcNow
            };
        }
    }
}
