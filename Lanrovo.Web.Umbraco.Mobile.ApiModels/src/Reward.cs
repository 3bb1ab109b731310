/*
 * Describes an earned coupon reward with the fields of CineModeReward except the disclaimer HTML
 * and the expiry flag.
 */
using System;

using Lanrovo.Framework.Enums.Coupon;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    public class Reward
    {
        public int Id { get; set; }
        
        public CampaignType Type { get; set; }

        public string CouponCode { get; set; }

        public string Description { get; set; }

        public string PictureHighResUrl { get; set; }

        public string PictureLowResUrl { get; set; }

        public DateTime ExpirationDate { get; set; }

        public string BarCodeUrl { get; set; }

        public string ThirdPartyLinkUrl { get; set; }

        public DateTime EarnedDate { get; set; }

        /// <summary>
        /// With no IsExpired, these cannot be passed to SortForDisplay, which takes CineModeReward
        /// lists only.
        /// </summary>
        public int QuantityUnused { get; set; }
    }
}
