using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Lanrovo.MobileApiServer;
using Xunit;

namespace Lanrovo.Tests
{
    /// <summary>
    /// Gift cards and Movie Rewards.
    /// </summary>
    public class RewardsTests
    {
        /// <summary>
        /// The app from its start, signed in from the More tab (or a guest past the what's-new cards).
        /// </summary>
        private static async Task<PhoneSession> Start(BackendServer backend, string email = null, string password = null)
        {
            var phone = await PhoneSession.Start(backend);
            await Do(phone, "tap Skip");
            if (email != null)
            {
                await Do(phone, "tap More");
                await Do(phone, "tap Sign In");
                await Do(phone, $"type Email {email}");
                await Do(phone, $"type Password {password}");
                await Do(phone, "tap Sign In");
            }
            return phone;
        }

        /// <summary>
        /// Sends a command once alerts left open by earlier screens are dismissed.
        /// </summary>
        private static async Task<string> Do(PhoneSession phone, string command)
        {
            for (int i = 0; i < 5 && phone.Screen.Contains("[Alert]"); i++)
                await phone.Send("answer OK");
            return await phone.Send(command);
        }

        private static int Items(string screen) => Regex.Matches(screen, "^- item", RegexOptions.Multiline).Count;

        [Fact]
        public async Task GiftCardsListAddShowAndBuy()
        {
            await using var backend = await BackendServer.StartAsync();
            await using var phone = await Start(backend, "ann@example.com", "Passw0rd!");
            await Do(phone, "tap More");
            var cards = await Do(phone, "tap Gift Cards");
            Assert.Contains("Birthday", cards);
            Assert.Contains("$25.00", cards);

            await Do(phone, "tap Add a Gift Card");
            await Do(phone, "type Name Your Card Gift!");
            await Do(phone, "type Card Number 6006 4912 0000 0009");
            Assert.Contains("Only letters, numbers and spaces are allowed.", await Do(phone, "tap Save"));
            await Do(phone, "type Name Your Card Movie Night");
            Assert.Contains("We could not find a gift card with that number.", await Do(phone, "tap Save"));
            await Do(phone, "type Card Number 6006-4912-0000-0002");
            var added = await Do(phone, "tap Save");
            Assert.Contains("Movie Night", added);
            Assert.Contains("$50.00", added);
            Assert.Equal(new[] { "Birthday", "Movie Night" }, backend.Data.RewardsAccounts[7001].GiftCards.Select(g => g.Name));

            var shown = await Do(phone, "tap Birthday");
            Assert.Contains("XXXXXXXXXXXX0001", shown);
            await Do(phone, "tap Close");

            await Do(phone, "back");
            await Do(phone, "tap Your Account");
            await Do(phone, "tap Manage Your Gift Cards");
            Assert.Contains("/info/buy-gift-cards", await Do(phone, "tap Shop Gift Cards"));
        }

        [Fact]
        public async Task RewardsTabShowsPanelsByAccountStatus()
        {
            await using var backend = await BackendServer.StartAsync();
            await using (var ann = await Start(backend, "ann@example.com", "Passw0rd!"))
            {
                var tab = await Do(ann, "tap Rewards");
                Assert.Contains("Get Rewarded", tab);
                Assert.Contains("Your Points: 1250", tab);
                Assert.Contains("Featured Rewards", tab);
                Assert.Contains("Trivia Bingo", tab);
                Assert.DoesNotContain("credits to use", tab);
            }
            await using (var bob = await Start(backend, "bob@example.com", "Secret123!"))
            {
                var tab = await Do(bob, "tap Rewards");
                Assert.Contains("Your Points: 420", tab);
                Assert.Contains("You have 2 credits to use.", tab);
                Assert.Contains("Movie Club Savings", tab);
            }
        }

        [Fact]
        public async Task GuestSeesRewardsInfoAndIsAskedToSignIn()
        {
            await using var backend = await BackendServer.StartAsync();
            backend.Data.HotMovieId = 0;
            await using var phone = await Start(backend);

            Assert.Contains("Please sign in or create an account to view reward details.", await Do(phone, "tap Free Small Popcorn"));

            var info = await Do(phone, "tap Rewards");
            Assert.Contains("/movie-rewards-info/mobile", info);
            Assert.Contains("[Link Join Movie Rewards]", info);

            await Do(phone, "tap More");
            await Do(phone, "tap Gift Cards");
            Assert.Contains("/info/gift-card-balance", await Do(phone, "tap Check a Gift Card Balance"));
        }

        [Fact]
        public async Task BrowseAvailableAndOwnRewardsOrNoRewards()
        {
            await using var backend = await BackendServer.StartAsync();
            await using (var ann = await Start(backend, "ann@example.com", "Passw0rd!"))
            {
                await Do(ann, "tap Rewards");
                var available = await Do(ann, "tap View All Available Rewards");
                Assert.Contains("== Available Rewards ==", available);
                Assert.Contains("Food & Drink", available);
                Assert.Contains("Premium Recliner Upgrade", available);
                Assert.DoesNotContain("Trivia Bingo", available);
                await Do(ann, "back");
                var mine = await Do(ann, "tap View All Your Rewards");
                Assert.Contains("== Your Rewards ==", mine);
                Assert.Contains("Trivia Bingo", mine);
                Assert.DoesNotContain("Movie Poster", mine);
            }
            await using (var bob = await Start(backend, "bob@example.com", "Secret123!"))
            {
                await Do(bob, "tap Rewards");
                Assert.Contains("== NoRewardsPage ==", await Do(bob, "tap Your Rewards"));
            }
        }

        [Fact]
        public async Task RedeemingATicketTakesThePoints()
        {
            await using var backend = await BackendServer.StartAsync();
            await using var phone = await Start(backend, "ann@example.com", "Passw0rd!");
            await Do(phone, "tap Rewards");
            await Do(phone, "tap Free Movie Ticket");
            var ticket = await Do(phone, "tap REDEEM");
            Assert.Contains("Your free ticket is ready", ticket);
            Assert.Contains("[Button Find a Movie]", ticket);
            Assert.Contains("Expires " + System.DateTime.Today.AddDays(30).ToString("MMMM d, yyyy", System.Globalization.CultureInfo.GetCultureInfo("en-US")), ticket);
            Assert.Equal(50, backend.Data.CustomerByEmail("ann@example.com").Points);
            Assert.Contains("Your Points: 50", await Do(phone, "back"));
        }

        [Fact]
        public async Task RedeemChecksAndConfirmationKinds()
        {
            await using var backend = await BackendServer.StartAsync();
            backend.Data.CustomerByEmail("ann@example.com").Points = 2500;
            await using var phone = await Start(backend, "ann@example.com", "Passw0rd!");
            await Do(phone, "tap Rewards");
            await Do(phone, "tap View All Available Rewards");

            await Do(phone, "tap Premium Recliner");
            Assert.Contains("You must have at least 5,000 points to redeem this reward.", await Do(phone, "tap REDEEM"));
            await Do(phone, "back");
            await Do(phone, "tap Fan Survey");
            Assert.Contains("Unable to redeem", await Do(phone, "tap REDEEM"));
            await Do(phone, "back");
            Assert.Contains("See three movies this month to unlock this reward.", await Do(phone, "tap Director's Cut"));
            await Do(phone, "back");
            await Do(phone, "tap Craft Beer");
            Assert.Contains("restricted to members 21 years of age", await Do(phone, "tap REDEEM"));
            await Do(phone, "tap checkbox");
            await Do(phone, "tap Continue");
            Assert.Equal(2200, backend.Data.CustomerByEmail("ann@example.com").Points);
            await Do(phone, "back");

            await Do(phone, "tap $5 Gift Card");
            var code = await Do(phone, "tap REDEEM");
            Assert.Matches("GC7001[0-9]+", code);
            Assert.Contains("[Toast] GC7001", await Do(phone, "tap Copy Code"));
            await Do(phone, "back");
            await Do(phone, "tap Streaming Offer");
            Assert.Contains("[Button OPEN OFFER]", await Do(phone, "tap REDEEM"));
            Assert.Contains("/info/streaming-offer", await Do(phone, "tap OPEN OFFER"));
            await Do(phone, "back");
            Assert.Equal(1200, backend.Data.CustomerByEmail("ann@example.com").Points);

            await Do(phone, "tap View All Your Rewards");
            Assert.Contains("[Button OPEN OFFER]", await Do(phone, "tap Streaming Offer"));
            await Do(phone, "back");
            Assert.Contains("GC7001", await Do(phone, "tap $5 Gift Card"));
            await Do(phone, "back");
            await Do(phone, "tap Trivia Bingo");
            Assert.Contains("/rewards/bingo", await Do(phone, "tap OPEN"));
        }

        [Fact]
        public async Task ShippableRewardAndSweepstakesCheckTheirFields()
        {
            await using var backend = await BackendServer.StartAsync();
            await using var phone = await Start(backend, "ann@example.com", "Passw0rd!");
            await Do(phone, "tap Rewards");
            await Do(phone, "tap Movie Poster");
            await Do(phone, "tap REDEEM");
            await Do(phone, "type Name Ann #1");
            await Do(phone, "type City K@nsas");
            await Do(phone, "type ZIP Code 6410");
            var invalid = await Do(phone, "tap Continue");
            Assert.Contains("Full Name may contain only letters", invalid);
            Assert.Contains("City may contain only letters", invalid);
            Assert.Contains("Please enter a valid 5-digit ZIP code.", invalid);
            await Do(phone, "type Name Ann Parker");
            await Do(phone, "type City Kansas City");
            await Do(phone, "type ZIP Code 64108");
            await Do(phone, "type Address Line 1 18 W 18th St");
            Assert.Contains("Kansas City, MO  64108", await Do(phone, "tap Continue"));
            Assert.Contains("Your poster is on its way.", await Do(phone, "tap Submit"));
            var shipped = backend.Data.RewardsAccounts[7001].Redemptions.Last();
            Assert.Equal("18 W 18th St", shipped.ShippingAddress.AddressLine1);
            Assert.Equal(500, backend.Data.CustomerByEmail("ann@example.com").Points);

            // The Rewards tab follows the points; the history opens the shipment, not REDEEM.
            Assert.Contains("Your Points: 500", await Do(phone, "back"));
            await Do(phone, "tap Movie Rewards History");
            var poster = await Do(phone, "tap Movie Poster");
            Assert.Contains("Your poster is on its way.", poster);
            Assert.Contains("Kansas City, MO  64108", poster);
            Assert.DoesNotContain("[Button REDEEM]", poster);
            await Do(phone, "back");
            await Do(phone, "back");
            await Do(phone, "tap Premiere Sweepstakes");
            await Do(phone, "tap REDEEM");
            await Do(phone, "type First Name Ann");
            await Do(phone, "type Last Name Parker");
            await Do(phone, "type Phone Number 81655");
            await Do(phone, "type Email Address ann@");
            var entry = await Do(phone, "tap Continue");
            Assert.Contains("Please enter a valid 10-digit phone number.", entry);
            Assert.Contains("Please enter a valid email address.", entry);
            await Do(phone, "type Phone Number 8165551234");
            await Do(phone, "type Email Address ann@example.com");
            Assert.Contains("Review Entry Information", await Do(phone, "tap Continue"));
            Assert.Contains("Redeemed", await Do(phone, "tap Submit"));
            Assert.Equal("ann@example.com", backend.Data.RewardsAccounts[7001].Redemptions.Last().SweepstakesEntry.Email);

            var tab = await Do(phone, "back");
            Assert.Contains("Your Points: 400", tab);
            Assert.DoesNotContain("Premiere Sweepstakes\n100 Points", tab);
            await Do(phone, "tap View All Your Rewards");
            var entered = await Do(phone, "tap Premiere Sweepstakes");
            Assert.Contains("(816) 555-1234", entered);
            Assert.DoesNotContain("[Button REDEEM]", entered);
        }

        [Fact]
        public async Task PointsAndCreditsHistoryPage()
        {
            await using var backend = await BackendServer.StartAsync();
            await using (var ann = await Start(backend, "ann@example.com", "Passw0rd!"))
            {
                await Do(ann, "tap Rewards");
                var points = await Do(ann, "tap Movie Rewards History");
                Assert.Contains("You have 1250 points", points);
                Assert.Contains("90 points are pending until your movie has played.", await Do(ann, "tap ic_expand.png"));
                Assert.Equal(20, Items(points));
                var more = await Do(ann, "tap Load More");
                Assert.Equal(24, Items(more));
                Assert.DoesNotContain("[Button Load More]", more);
                Assert.Contains("POP7001901", await Do(ann, "tap Free Small Popcorn"));
            }
            await using (var bob = await Start(backend, "bob@example.com", "Secret123!"))
            {
                await Do(bob, "tap Rewards");
                await Do(bob, "tap Movie Rewards History");
                var credits = await Do(bob, "tap Credits");
                Assert.Equal(4, Items(credits));
                Assert.Contains("-1 Credits", credits);
            }
        }

        /// <summary>
        /// The e-mail is the backend's template filled in with the reward; a phone without a mail
        /// account says so.
        /// </summary>
        [Fact]
        public async Task EmailCodeMailsTheRewardsCodeAndInstructions()
        {
            await using var backend = await BackendServer.StartAsync();
            await using var phone = await Start(backend, "ann@example.com", "Passw0rd!");
            await Do(phone, "tap Rewards");
            await Do(phone, "tap Movie Rewards History");
            await Do(phone, "tap Free Small Popcorn");
            var mail = await Do(phone, "tap Email Code");
            Assert.Contains("[Email] to ann@example.com: Your Lanrovo Connections Reward Information\nFree Small Popcorn A small popcorn at any Lanrovo theatre. Your code: POP7001901 Show this code at the concession stand.", mail);

            System.IO.File.WriteAllText(System.IO.Path.Combine(phone.DataFolder, "no-email-account"), "");
            Assert.Contains("Could not find an email client", await Do(phone, "tap Email Code"));
        }

        [Fact]
        public async Task MemberCardShowsIdCouponsAndGiftCards()
        {
            await using var backend = await BackendServer.StartAsync();
            await using var phone = await Start(backend, "ann@example.com", "Passw0rd!");
            await Do(phone, "tap Rewards");
            var card = await Do(phone, "tap Member ID");
            Assert.Contains("(card 1 of 4)", card);
            Assert.Contains("7001", card);
            Assert.Contains("880012345", await Do(phone, "tap next"));
            Assert.Contains("POP7001901", await Do(phone, "tap next"));
            Assert.Contains("XXXXXXXXXXXX0001", await Do(phone, "tap next"));
        }
    }
}
