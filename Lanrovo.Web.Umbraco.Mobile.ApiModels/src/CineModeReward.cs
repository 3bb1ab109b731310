/*
 * Carries one coupon reward earned through cine mode to the mobile app, with its images, links,
 * expiry and unused quantity.
 */
using System;

using Lanrovo.Framework.Enums.Coupon;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    public class CineModeReward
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

        public int QuantityUnused { get; set; }

        public string DisclaimerHtml { get; set; }

        /// <summary>
        /// Nothing here derives this from ExpirationDate, and SortForDisplay trusts this flag, not
        /// the date, to put a reward in the expired group.
        /// </summary>
        public bool IsExpired { get; set; }
    }
}
