// Part of the backend stand-in: Movie Rewards (Base/Loyalty/), gift cards (Base/Customer/GiftCards,
// RegisterGiftCardv2, UpdateGiftCard), the shipping address, membership credits history and
// CineMode rewards (Base/CineMode/), answered from the rewards seed and changed in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using Lanrovo.Framework.Enums;
using Lanrovo.Framework.Enums.Loyalty;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;

namespace Lanrovo.MobileApiServer
{
    public sealed partial class BackendServer
    {
        private void AddRewardsRoutes()
        {
            Get("email/online-code", call => Reply.Html(Data.OnlineCodeEmailTemplate));

            Get("Base/Loyalty/Summaryv4/{id}/{platform}/{avail}/{redeemed}", call => ForViewer(call, customer => Reply.Ok(new LoyaltySummaryMini
            {
                AvailableRewards = AvailableRewards(customer).Take(call.Int("avail")).ToList(),
                RedeemedRewards = RedeemedRewards(customer).Take(call.Int("redeemed")).ToList()
            })));

            Get("Base/Loyalty/AvailableRewardMinis/{id}/{platform}/{count}", call => ForViewer(call, customer =>
                Reply.Ok(WithCategories(AvailableRewards(customer).Take(call.Int("count"))))));

            Get("Base/Loyalty/RedeemedRewardMinis/{id}/{platform}/{count}", call => ForViewer(call, customer =>
                Reply.Ok(WithCategories(RedeemedRewards(customer).Take(call.Int("count"))))));

            Get("Base/Loyalty/FeaturedRewardsMini/{id}/{platform}/{count}", call => ForViewer(call, customer =>
                Reply.Ok(Data.RewardsOnOffer.Where(r => r.Featured).Select(r => Data.RewardMini(r, customer)).Take(call.Int("count")).ToList())));

            // The rewards a customer's points lead to, cheapest first, for the progress bar.
            Get("Base/Loyalty/ProgressbarMinifiedRewards/{id}/{platform}", call => call.ForCustomer("id", customer =>
                Reply.Ok(AvailableRewards(customer).Where(r => r.RequiredPoints > 0 && !r.IsUnlockable).OrderBy(r => r.RequiredPoints).ToList())));

            // Coupon rewards: the redeemed ones with a code to show at the theatre.
            Get("Base/Loyalty/YourCouponRewardsMini/{id}/{platform}", call => call.ForCustomer("id", customer =>
                Reply.Ok(RedeemedRewards(customer).Where(r => !string.IsNullOrEmpty(r.OnlineCode)).ToList())));

            Get("Base/Loyalty/GetCustomerLoyaltyReward/{id}/{rewardId}", call => ForViewer(call, customer =>
            {
                var reward = Data.Reward(call.Int("rewardId"));
                return reward == null ? Reply.Error("The reward was not found.") : Reply.Ok(new LoyaltyRewardInfo { Reward = Data.CustomerReward(reward, customer) });
            }));

            Post("Base/Loyalty/Redeemv2/{id}/{rewardId}/{theaterId}", call => call.ForCustomer("id", customer =>
                Redeem(customer, call.Int("rewardId"), null, null)));

            Post("Base/Loyalty/RedeemShippableReward", call =>
            {
                var request = call.BodyAs<RedeemShippableRewardRequest>();
                return ForCustomerId(call, request.CustomerId, customer =>
                {
                    var address = request.ShippingAddress;
                    if (address == null || new[] { address.Name, address.AddressLine1, address.City, address.State, address.Zip }.Any(string.IsNullOrWhiteSpace))
                        return Reply.Error("A complete shipping address is required.");
                    if (request.SaveShippingAddress)
                        customer.ShippingAddress = address;
                    return Redeem(customer, request.RewardId, RewardType.Shipping, redemption => redemption.ShippingAddress = address);
                });
            });

            Post("Base/Loyalty/RedeemSweepstakesReward", call =>
            {
                var request = call.BodyAs<RedeemSweepstakesRewardRequest>();
                return ForCustomerId(call, request.CustomerId, customer =>
                {
                    var entry = request.CustomerSweepstakesEntry;
                    if (entry == null || new[] { entry.FirstName, entry.LastName, entry.PhoneNumber, entry.Email }.Any(string.IsNullOrWhiteSpace))
                        return Reply.Error("The entry needs a first and last name, a phone number and an email address.");
                    return Redeem(customer, request.RewardId, RewardType.Sweepstakes, redemption => redemption.SweepstakesEntry = entry);
                });
            });

            Get("Base/Loyalty/GetRewardRedemptionHistory/{id}/{rewardId}", call => call.ForCustomer("id", customer =>
                Reply.Ok(Data.RewardsOf(customer).Redemptions.Where(r => r.RewardId == call.Int("rewardId"))
                    .OrderByDescending(r => r.Date).Select(r => Data.Redemption(r, customer)).ToList())));

            Get("Base/Loyalty/GetCustomerLoyaltyRedemption/{id}/{rewardId}/{redemptionId}", call => call.ForCustomer("id", customer =>
            {
                var redemption = Data.RewardsOf(customer).Redemptions.FirstOrDefault(r => r.Id == call.Int("redemptionId") && r.RewardId == call.Int("rewardId"));
                return redemption == null ? Reply.Error("The redemption was not found.") : Reply.Ok(Data.Redemption(redemption, customer));
            }));

            // A reward that allows sharing on Facebook earns 25 points for it; none of the seed does.
            Get("Base/Loyalty/GetSocialSharingPoints/{id}/{rewardId}/{network}", call => call.ForCustomer("id", customer =>
                Reply.Ok(new LoyaltyAddPointsResult { PointsAdded = Data.Reward(call.Int("rewardId"))?.AllowSharing == true ? 25 : 0 })));

            Get("Base/Loyalty/GetPointsSummary/{id}", call => call.ForCustomer("id", customer =>
            {
                var account = Data.RewardsOf(customer);
                return Reply.Ok(new PointsSummary
                {
                    PointBalance = customer.Points,
                    PendingPoints = account.PendingPoints,
                    PendingPointsMessage = account.PendingPoints > 0 ? $"{account.PendingPoints} points are pending until your movie has played." : null,
                    Rules = new List<string> { "Earn 100 points for every $1 spent on tickets and food.", "Points expire after 12 months without activity." }
                });
            }));

            // Earned and spent points together, newest first, a page at a time.
            Get("Base/Loyalty/GetPointsHistoryMini/{id}/{skip}/{take}/{desc}", call => call.ForCustomer("id", customer =>
            {
                var account = Data.RewardsOf(customer);
                var transactions = account.Accumulations.Select(a => new LoyaltyTransactionMini { IsAccumulation = true, LoyaltyAccumulation = a })
                    .Concat(account.Redemptions.Select(r => new LoyaltyTransactionMini { IsRedemption = true, LoyaltyRedemption = Data.Redemption(r, customer) }));
                Func<LoyaltyTransactionMini, DateTime> date = t => t.IsAccumulation ? t.LoyaltyAccumulation.Date : t.LoyaltyRedemption.Date;
                transactions = call.Bool("desc") ? transactions.OrderByDescending(date) : transactions.OrderBy(date);
                return Reply.Ok(new PointsHistoryMini { LoyaltyTransactions = transactions.Skip(call.Int("skip")).Take(call.Int("take")).ToList() });
            }));

            Get("Base/Loyalty/AccumulationHistory/{id}/{skip}/{take}/{desc}", call => call.ForCustomer("id", customer =>
            {
                var accumulations = Data.RewardsOf(customer).Accumulations.AsEnumerable();
                accumulations = call.Bool("desc") ? accumulations.OrderByDescending(a => a.Date) : accumulations.OrderBy(a => a.Date);
                return Reply.Ok(new LoyaltyAccumulationHistory
                {
                    AccumulationHistory = accumulations.Skip(call.Int("skip")).Take(call.Int("take")).ToList(),
                    AccumulationsCount = accumulations.Count()
                });
            }));

            Get("Base/Loyalty/RedemptionHistory/{id}/{skip}/{take}/{desc}", call => call.ForCustomer("id", customer =>
            {
                var redemptions = Data.RewardsOf(customer).Redemptions.AsEnumerable();
                redemptions = call.Bool("desc") ? redemptions.OrderByDescending(r => r.Date) : redemptions.OrderBy(r => r.Date);
                return Reply.Ok(new LoyaltyRedemptionHistory
                {
                    RedemptionHistory = redemptions.Skip(call.Int("skip")).Take(call.Int("take")).Select(r => Data.Redemption(r, customer)).ToList(),
                    RedemptionsCount = redemptions.Count()
                });
            }));

            Get("Base/Subscriptions/GetCreditsHistory/{id}/{skip}/{take}/{desc}", call => call.ForCustomer("id", customer =>
            {
                var credits = Data.RewardsOf(customer).Credits.AsEnumerable();
                credits = call.Bool("desc") ? credits.OrderByDescending(c => c.TransactionDate) : credits.OrderBy(c => c.TransactionDate);
                return Reply.Ok(new CreditsHistory { CreditHistoryItems = credits.Skip(call.Int("skip")).Take(call.Int("take")).ToList() });
            }));

            // The signed-out Rewards tab: what members earn, with the links the app turns into its
            // register and Movie Club sign-up screens.
            Get("movie-rewards-info/mobile", call => Reply.Html("<html><body><h1>Movie Rewards</h1><p>Earn points on every ticket and snack.</p><ul>"
                + string.Concat(Data.RewardsOnOffer.Where(r => r.Featured).Select(r => $"<li>{r.Name}: {r.RequiredPoints} points</li>"))
                + $"</ul><a href=\"{Data.BaseUrl}/membership/signin?returnurl=/subscriptions\">Join Movie Rewards</a> "
                + $"<a href=\"{Data.BaseUrl}/subscriptions/mobile?mode=SignUp&scancc=1\">Join {Data.Settings.GetValueOrDefault("SubscriptionsProgramName", "Movie Club")}</a></body></html>"));

            // The hosted game of a reward whose link points here: its page on the same host.
            Get("rewards/{game}", call =>
            {
                var reward = Data.Rewards.FirstOrDefault(r => r.LinkUrl == "{base}/rewards/" + call["game"]);
                return reward == null ? Reply.NotFound()
                    : Reply.Html($"<html><body><h1>{reward.Name}</h1><p>{reward.Description}</p><p>{reward.RedemptionInstructions}</p></body></html>");
            });

            AddGiftCardRoutes();
            AddCineModeRoutes();
        }

        private void AddGiftCardRoutes()
        {
            Get("Base/Mobile/GetGiftCardPageContent", call => Reply.Ok(new GiftCardContent
            {
                Title = Data.GiftCardPageContent.Title,
                Content = Data.GiftCardPageContent.Content,
                ImageUrl = Data.WithBase(Data.GiftCardPageContent.ImageUrl)
            }));

            Get("Base/Customer/GiftCards/{id}", call => call.ForCustomer("id", customer => Reply.Ok(Data.RewardsOf(customer).GiftCards)));

            // A card moves from the stock of sold cards to the customer's account.
            Post("Base/Customer/RegisterGiftCardv2/{id}/{name}/{number}", call => call.ForCustomer("id", customer =>
            {
                var number = call["number"];
                if (Data.RewardsAccounts.Values.Any(a => a.GiftCards.Any(g => g.Number == number)))
                    return Reply.Error("This gift card is already registered to an account.");
                var card = Data.GiftCardStock.FirstOrDefault(g => g.Number == number);
                if (card == null)
                    return Reply.Error("We could not find a gift card with that number.");
                Data.GiftCardStock.Remove(card);
                card.Name = call["name"];
                Data.RewardsOf(customer).GiftCards.Add(card);
                return Reply.Ok(card);
            }));

            Put("Base/Customer/UpdateGiftCard/{id}/{name}/{number}", call => call.ForCustomer("id", customer =>
            {
                var card = Data.RewardsOf(customer).GiftCards.FirstOrDefault(g => g.Number == call["number"]);
                if (card == null)
                    return Reply.Error("This gift card is not on your account.");
                card.Name = call["name"];
                return Reply.Ok(true);
            }));
        }

        private void AddCineModeRoutes()
        {
            Post("Base/CineMode/Rewards", call => Reply.Ok(CineModeRewardsOf(call.BodyAs<MobileIdentifier>())));

            // A session earns each reward whose minutes it reached; points go to a signed-in customer.
            Post("Base/CineMode/RecordCineModeUsagev2/{start}/{minutes}", call =>
            {
                var device = call.BodyAs<MobileIdentifier>();
                var earnedBefore = CineModeRewardsOf(device);
                var earned = Data.CineModeRewardCampaigns.Where(c => c.Minutes <= call.Int("minutes")).ToList();
                var rewards = earned.Select((c, i) => new CineModeReward
                {
                    Id = earnedBefore.Count + 1 + i,
                    Type = c.Type,
                    CouponCode = c.CouponCode + (earnedBefore.Count + 1 + i),
                    Description = c.Description,
                    PictureHighResUrl = Data.WithBase(c.PictureHighResUrl),
                    PictureLowResUrl = Data.WithBase(c.PictureLowResUrl),
                    ThirdPartyLinkUrl = Data.WithBase(c.ThirdPartyLinkUrl),
                    DisclaimerHtml = c.DisclaimerHtml,
                    EarnedDate = DateTime.UtcNow,
                    ExpirationDate = DateTime.Today.AddDays(c.ValidDays),
                    QuantityUnused = 1
                }).ToList();
                earnedBefore.AddRange(rewards);
                var customer = Data.Customers.FirstOrDefault(c => c.Customer.Id == device.CustomerId);
                var points = customer == null ? 0 : earned.Sum(c => c.Points);
                if (customer != null)
                    customer.Points += points;
                return Reply.Ok(new CineModeRewards { Rewards = rewards, LoyaltyPointsEarned = points });
            });
        }

        /// <summary>
        /// For requests that name the customer in their body: the token must be that customer's.
        /// </summary>
        private static Reply ForCustomerId(Call call, int customerId, Func<SeedCustomer, Reply> handler)
        {
            var customer = call.TokenCustomer;
            return customer == null || customer.Customer.Id != customerId ? Reply.Forbidden() : handler(customer);
        }

        private List<CineModeReward> CineModeRewardsOf(MobileIdentifier device)
        {
            var key = device?.DeviceId ?? "";
            if (!Data.CineModeRewardsEarned.TryGetValue(key, out var rewards))
                Data.CineModeRewardsEarned[key] = rewards = new List<CineModeReward>();
            return rewards;
        }

        /// <summary>
        /// Reward lists answer guests (id 0 or -1) with the catalogue, and customers with their own
        /// view of it once the token is theirs.
        /// </summary>
        private Reply ForViewer(Call call, Func<SeedCustomer, Reply> handler) =>
            call.Int("id") <= 0 ? handler(null) : call.ForCustomer("id", handler);

        /// <summary>
        /// What the customer can still redeem (all the catalogue for a guest).
        /// </summary>
        private IEnumerable<LoyaltyCustomerRewardMini> AvailableRewards(SeedCustomer customer) =>
            Data.RewardsOnOffer.Select(r => Data.RewardMini(r, customer)).Where(r => !r.HasBeenRedeemed || Data.Reward(r.Id).CanRedeemAgain);

        /// <summary>
        /// The customer's redeemed rewards, latest first.
        /// </summary>
        private IEnumerable<LoyaltyCustomerRewardMini> RedeemedRewards(SeedCustomer customer) =>
            customer == null ? Enumerable.Empty<LoyaltyCustomerRewardMini>()
                : Data.RewardsOf(customer).Redemptions.OrderByDescending(r => r.Date).Select(r => r.RewardId).Distinct()
                    .Select(id => Data.Reward(id)).Where(r => r != null).Select(r => Data.RewardMini(r, customer));

        private static LoyaltyRewardMini WithCategories(IEnumerable<LoyaltyCustomerRewardMini> rewards)
        {
            var list = rewards.ToList();
            return new LoyaltyRewardMini
            {
                RewardMinis = list,
                Categories = list.SelectMany(r => r.Categories).GroupBy(c => c.Name).Select(g => g.First()).OrderBy(c => c.DisplayOrder).ToList()
            };
        }

        /// <summary>
        /// The service's checks, then the points are taken and the redemption recorded. Shipped
        /// and sweepstakes rewards go only through their own routes, which pass their type.
        /// </summary>
        private Reply Redeem(SeedCustomer customer, int rewardId, RewardType? route, Action<SeedRedemption> complete)
        {
            var reward = Data.RewardsOnOffer.FirstOrDefault(r => r.Id == rewardId);
            if (reward == null)
                return Reply.Error("This reward is no longer available.");
            var seen = Data.CustomerReward(reward, customer);
            if (reward.Type is RewardType.Survey or RewardType.Image or RewardType.Selfie)
                return Reply.Error("This reward cannot be redeemed in the app.");
            if ((reward.Type is RewardType.Shipping or RewardType.Sweepstakes) && route != reward.Type)
                return Reply.Error("This reward needs an address or an entry form.");
            if (seen.HasBeenRedeemed && !reward.CanRedeemAgain)
                return Reply.Error("Reward has already been redeemed.");
            if (seen.IsUnlockable && !seen.HasBeenUnlocked)
                return Reply.Error("Reward is currently locked.");
            if (reward.IsOutOfQuantity)
                return Reply.Error("This reward is out of stock.");
            if (customer.Points < reward.RequiredPoints)
                return Reply.Error($"You need {reward.RequiredPoints:#,##0} points; you have {customer.Points:#,##0}.");

            var account = Data.RewardsOf(customer);
            customer.Points -= reward.RequiredPoints;
            var redemption = new SeedRedemption
            {
                Id = Data.RewardsAccounts.Values.SelectMany(a => a.Redemptions).Select(r => r.Id).DefaultIfEmpty(900).Max() + 1,
                RewardId = reward.Id,
                Name = reward.Name,
                Date = DateTime.Now,
                Points = reward.RequiredPoints,
                CustomerId = customer.Customer.Id
            };
            if (!string.IsNullOrEmpty(reward.CodePrefix))
                redemption.OnlineCode = $"{reward.CodePrefix}{customer.Customer.Id}{redemption.Id}";
            complete?.Invoke(redemption);
            account.Redemptions.Add(redemption);
            return Reply.Ok(new LoyaltyRedemptionResult { Result = LoyaltyRedemptionResultType.Success, Redemption = Data.Redemption(redemption, customer) });
        }
    }
}
