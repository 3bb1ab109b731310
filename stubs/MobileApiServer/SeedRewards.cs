// Part of the backend stand-in: Movie Rewards and gift cards. The reward catalogue, the gift cards
// sold but not yet registered, and each customer's points history, redemptions, gift cards,
// credits and CineMode rewards (seed/rewards.json), changed in memory as the app redeems and adds.
using System;
using System.Collections.Generic;
using System.Linq;
using Lanrovo.Framework.Enums.Loyalty;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Newtonsoft.Json;

namespace Lanrovo.MobileApiServer
{
    public sealed partial class Seed
    {
        public List<SeedReward> Rewards { get; set; } = new List<SeedReward>();

        /// <summary>
        /// Gift cards sold and not yet on anyone's account: number and balance.
        /// </summary>
        public List<GiftCard> GiftCardStock { get; set; } = new List<GiftCard>();

        public GiftCardContent GiftCardPageContent { get; set; } = new GiftCardContent();

        /// <summary>
        /// Each customer's rewards account, by customer id.
        /// </summary>
        public Dictionary<int, SeedRewardsAccount> RewardsAccounts { get; set; } = new Dictionary<int, SeedRewardsAccount>();

        /// <summary>
        /// CineMode rewards a device earns for the minutes it stays in CineMode.
        /// </summary>
        public List<SeedCineModeReward> CineModeRewardCampaigns { get; set; } = new List<SeedCineModeReward>();

        /// <summary>
        /// CineMode rewards earned, by device id.
        /// </summary>
        [JsonIgnore]
        public Dictionary<string, List<CineModeReward>> CineModeRewardsEarned { get; } = new Dictionary<string, List<CineModeReward>>();

        public SeedRewardsAccount RewardsOf(SeedCustomer customer)
        {
            if (!RewardsAccounts.TryGetValue(customer.Customer.Id, out var account))
                RewardsAccounts[customer.Customer.Id] = account = new SeedRewardsAccount();
            return account;
        }

        public SeedReward Reward(int id) => Rewards.FirstOrDefault(r => r.Id == id);

        /// <summary>
        /// The rewards on offer today, in catalogue order.
        /// </summary>
        public IEnumerable<SeedReward> RewardsOnOffer => Rewards.Where(r => r.EndDate.Date >= DateTime.Today);

        /// <summary>
        /// The reward as the customer (or a guest, for null) sees it: unlocked, redeemed and when.
        /// </summary>
        public LoyaltyCustomerReward CustomerReward(SeedReward reward, SeedCustomer customer)
        {
            var copy = JsonConvert.DeserializeObject<LoyaltyCustomerReward>(JsonConvert.SerializeObject(reward));
            copy.ImageUrl = WithBase(copy.ImageUrl);
            copy.ImageUrlLandscapeSmall = WithBase(copy.ImageUrlLandscapeSmall);
            copy.ImageUrlLandscapeLarge = WithBase(copy.ImageUrlLandscapeLarge);
            copy.LinkUrl = WithBase(copy.LinkUrl);
            if (customer == null)
                return copy;
            var account = RewardsOf(customer);
            var redemption = account.Redemptions.LastOrDefault(r => r.RewardId == reward.Id);
            copy.HasBeenUnlocked = account.UnlockedRewards.Contains(reward.Id);
            copy.HasBeenRedeemed = redemption != null;
            if (redemption != null)
                Redeemed(copy, redemption);
            return copy;
        }

        public LoyaltyCustomerRewardMini RewardMini(SeedReward reward, SeedCustomer customer) =>
            JsonConvert.DeserializeObject<LoyaltyCustomerRewardMini>(JsonConvert.SerializeObject(CustomerReward(reward, customer)));

        /// <summary>
        /// A redemption with the reward as the customer sees it now.
        /// </summary>
        public LoyaltyRedemption Redemption(SeedRedemption redemption, SeedCustomer customer)
        {
            var copy = JsonConvert.DeserializeObject<LoyaltyRedemption>(JsonConvert.SerializeObject(redemption));
            copy.CustomerId = customer.Customer.Id;
            var reward = Reward(redemption.RewardId);
            copy.Reward = reward == null ? null : CustomerReward(reward, customer);
            if (copy.Reward != null)
                Redeemed(copy.Reward, redemption);
            return copy;
        }

        /// <summary>
        /// The reward as that redemption left it: a ticket reward expires its set number of days
        /// after the day it was redeemed.
        /// </summary>
        private static void Redeemed(LoyaltyCustomerReward reward, SeedRedemption redemption)
        {
            reward.DateRedeemed = redemption.Date;
            reward.OnlineCode = redemption.OnlineCode;
            if (reward.TicketRewardExpirationDays > 0)
                reward.ExpirationDate = redemption.Date.Date.AddDays(reward.TicketRewardExpirationDays);
        }

        /// <summary>
        /// The e-mail the app fills in with an online-code reward ({Reward.Name} and the like).
        /// </summary>
        public string OnlineCodeEmailTemplate { get; set; }
    }

    /// <summary>
    /// A reward of the catalogue; featured ones show on the Home and Rewards panels.
    /// </summary>
    public sealed class SeedReward : LoyaltyCustomerReward
    {
        public bool Featured { get; set; }

        /// <summary>
        /// Online codes of gift card rewards start with this; a number follows.
        /// </summary>
        public string CodePrefix { get; set; }
    }

    public sealed class SeedRedemption : LoyaltyRedemption
    {
        public int RewardId { get; set; }
        public string OnlineCode { get; set; }
    }

    /// <summary>
    /// One customer's Movie Rewards and gift cards.
    /// </summary>
    public sealed class SeedRewardsAccount
    {
        public List<GiftCard> GiftCards { get; set; } = new List<GiftCard>();
        public List<int> UnlockedRewards { get; set; } = new List<int>();
        public List<SeedRedemption> Redemptions { get; set; } = new List<SeedRedemption>();
        public List<LoyaltyAccumulation> Accumulations { get; set; } = new List<LoyaltyAccumulation>();
        public int PendingPoints { get; set; }
        public List<CreditHistoryItem> Credits { get; set; } = new List<CreditHistoryItem>();
    }

    /// <summary>
    /// A CineMode reward and the minutes in CineMode that earn it.
    /// </summary>
    public sealed class SeedCineModeReward : CineModeReward
    {
        public int Minutes { get; set; }
        public int ValidDays { get; set; }
        public int Points { get; set; }
    }
}
