/*
 * Wraps a LoyaltyRedemption for display as flat, formatted properties. Setting Redemption raises
 * change notifications for all properties at once, so bound views refresh together. Apart from Id,
 * every getter falls back to an empty string, 0 or null when the redemption or its reward is null.
 */
using Autofac;
using Lanrovo.Framework.Enums.Loyalty;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Newtonsoft.Json;
using Plugin.Calendars;
using Plugin.Calendars.Abstractions;
using System.Net.Http;
using System.Net.NetworkInformation;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class LoyaltyRedemptionViewModel : TalvabexViewModel
    {
        LoyaltyRedemption _redemption = default(LoyaltyRedemption);

        public LoyaltyRedemptionViewModel(ILifetimeScope scope) : base(scope)
        {
        }

        public LoyaltyRedemption Redemption
        {
            get { return _redemption; }
            set
            {
                _redemption = value;
                RaiseAllPropertiesChanged();
            }
        }

        public LoyaltyCustomerReward Reward => Redemption?.Reward;
        /// <summary>
        /// Requires Redemption to be set first, because unlike the other getters it has no null
        /// fallback.
        /// </summary>
        public int Id => Redemption.Id;
        public int? RewardId => Reward != null ? Reward.Id : (int?)null;
        public string RewardName => Reward != null ? Reward.Name : string.Empty;
        public string RewardDescription => Reward != null ? Reward.Description : string.Empty;
        public string ImageUrl => Reward != null ? Reward.ImageUrl : string.Empty;
        public int Points => Redemption != null ? Redemption.Points : 0;
        /// <summary>
        /// A requirement of 0 shows "FREE", 1 shows "1 Point", and 2500 shows "2,500 Points".
        /// </summary>
        public string PointsCaption => Reward == null ? string.Empty : 
            Reward.RequiredPoints == 0 ? "FREE" : Reward.RequiredPoints.ToString("#,##0") + (Reward.RequiredPoints == 1 ? " Point" : " Points");
        /// <summary>
        /// Formats as an abbreviated month name, an unpadded day and a four-digit year.
        /// </summary>
        public string RedeemedDateCaption => Redemption == null ? string.Empty : Redemption.Date.ToString("MMM d, yyyy");
        public string ExpirationDateCaption => Reward == null ? string.Empty : Reward.ExpirationDate.ToString("MMM d, yyyy");

    }
}
