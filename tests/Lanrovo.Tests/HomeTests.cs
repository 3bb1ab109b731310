using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Lanrovo.MobileApiServer;
using Xunit;

namespace Lanrovo.Tests
{
    /// <summary>
    /// The Home tab's feed and its panels.
    /// </summary>
    public class HomeTests
    {
        private static int At(string screen, string text)
        {
            var index = screen.IndexOf(text, StringComparison.Ordinal);
            Assert.True(index >= 0, $"\"{text}\" is not on the screen:\n{screen}");
            return index;
        }

        [Fact]
        public async Task HotMovieShowsAloneUntilDismissedForGoodThenTheFeedLeadsToMovies()
        {
            var data = Directory.CreateTempSubdirectory("lanrovo-phone-").FullName;
            await using var backend = await BackendServer.StartAsync();
            await using (var phone = await PhoneSession.Start(backend, data))
            {
                var home = await phone.Send("tap Skip");
                Assert.Contains("Looking for Iron Orchard tickets", home);
                Assert.DoesNotContain("Featured Movies", home);
                Assert.Contains("== Iron Orchard ==", await phone.Send("tap Get Tickets"));
                await phone.Send("back");

                var feed = await phone.Send("tap Not Now");
                Assert.DoesNotContain("Iron Orchard tickets", feed);
                Assert.True(At(feed, "Holiday Hours") < At(feed, "Featured Movies"));
                Assert.True(At(feed, "Featured Movies") < At(feed, "Featured Rewards"));
                Assert.Single(Regex.Matches(feed, "Find Theatres Near You"));

                Assert.Contains("Please sign in or create an account to view reward details.", await phone.Send("tap Free Small Popcorn"));
                await phone.Send("answer OK");
                Assert.Contains("== Galaxy Runners ==", await phone.Send("tap Galaxy Runners"));
            }
            await using (var again = await PhoneSession.Start(backend, data))
            {
                Assert.DoesNotContain("Iron Orchard tickets", again.Screen);
                Assert.Contains("Featured Movies", again.Screen);
            }
            Directory.Delete(data, true);
        }

        [Fact]
        public async Task PanelOrderIsDynamicUnlessTheCustomerHasTicketsForToday()
        {
            var data = Directory.CreateTempSubdirectory("lanrovo-phone-").FullName;
            await using var backend = await BackendServer.StartAsync();
            backend.Data.HotMovieId = 0;
            backend.Data.DynamicHomeOrderFrom = TimeSpan.Zero;
            backend.Data.DynamicHomeOrderTo = new TimeSpan(23, 59, 59);
            await using (var phone = await PhoneSession.Start(backend, data))
            {
                await phone.Send("tap Skip");
                var withTicket = await TicketTests.SignIn(phone, "ann@example.com", "Passw0rd!");
                Assert.Contains("For Today", withTicket);
                Assert.True(At(withTicket, "Featured Movies") < At(withTicket, "Now Playing"));
            }

            backend.Data.CustomerByEmail("ann@example.com").Tickets.Clear();
            await using (var again = await PhoneSession.Start(backend, data))
            {
                Assert.DoesNotContain("For Today", again.Screen);
                Assert.True(At(again.Screen, "Now Playing") < At(again.Screen, "Featured Movies"));
                Assert.Contains("== Summer of Small Things ==", await again.Send("tap Get Tickets"));
            }
            Directory.Delete(data, true);
        }

        [Fact]
        public async Task HomeDataFailingToLoadShowsTheErrorAlert()
        {
            var backend = await BackendServer.StartAsync();
            await using var phone = await PhoneSession.Start(backend);
            await phone.Send("tap Skip");
            await TicketTests.SignIn(phone, "ann@example.com", "Passw0rd!");

            await backend.DisposeAsync();
            var screen = await phone.Send("tap Not Now");

            Assert.Contains("[Alert] No Internet Connection", screen);
            Assert.Contains("[Alert] Loading Error: There was an error loading Home Page Data", await phone.Send("answer OK"));
        }

        [Fact]
        public async Task DashboardShowsTodaysTicketsAndGiftCardsWithABalance()
        {
            await using var backend = await BackendServer.StartAsync();
            backend.Data.HotMovieId = 0;
            var ann = backend.Data.RewardsOf(backend.Data.CustomerByEmail("ann@example.com"));
            ann.GiftCards.Add(new Lanrovo.Web.Umbraco.Mobile.ApiModels.GiftCard { Name = "Office Prize", Number = "6006490000000001", Balance = 10 });
            ann.GiftCards.Add(new Lanrovo.Web.Umbraco.Mobile.ApiModels.GiftCard { Name = "Spent Card", Number = "6006490000000002", Balance = 0 });
            await using var phone = await PhoneSession.Start(backend);
            await phone.Send("tap Skip");

            var home = await TicketTests.SignIn(phone, "ann@example.com", "Passw0rd!");

            Assert.Contains("Hi, Ann", home);
            Assert.True(At(home, "For Today") < At(home, "The Last Lighthouse"));
            Assert.Contains("at Lanrovo Power & Light 12", home);
            Assert.Contains("Birthday", home);
            Assert.Contains("Office Prize", home);
            Assert.DoesNotContain("Spent Card", home);

            var ticket = await phone.Send("tap at Lanrovo Power & Light 12");
            Assert.Contains("== TicketBarcodeScanPage ==", ticket);
            Assert.Contains("880012345", ticket);
            Assert.Contains("F7, F8", ticket);
        }

        [Fact]
        public async Task ZipPopupNeedsFiveDigitsThenShowsTheatresAndMoviesNearTheZip()
        {
            await using var backend = await BackendServer.StartAsync();
            backend.Data.HotMovieId = 0;
            await using var phone = await PhoneSession.Start(backend);
            await phone.Send("tap Skip");

            await phone.Send("tap Enter ZIP Code");
            await phone.Send("type ZipCode 662");
            Assert.Contains("[Alert] ZIP Code: A valid ZIP Code is required to search.", await phone.Send("tap Search"));
            await phone.Send("answer OK");
            await phone.Send("type ZipCode 66211");
            var home = await phone.Send("tap Search");

            Assert.Contains("[Button 66211]", home);
            Assert.True(At(home, "Theatres Near 66211") < At(home, "Lanrovo Overland Park 16"));
            Assert.True(At(home, "Lanrovo Overland Park 16") < At(home, "Lanrovo Plaza 8"));
            Assert.DoesNotContain("Denver", home);
            Assert.DoesNotContain("Find Theatres Near You", home);

            var movies = await phone.Send("tap Movies");
            Assert.Contains("Movies Near 66211", movies);
            Assert.Contains("Midnight Express Line", movies);
            Assert.DoesNotContain("Mountain Echoes", movies);
        }

        /// <summary>
        /// Opens Home, picks the Denver theatre through the ZIP popup and returns the Go Now panel.
        /// </summary>
        private static async Task<string> GoNowAtDenver(PhoneSession phone)
        {
            await phone.Send("tap Skip");
            await phone.Send("tap Enter ZIP Code");
            await phone.Send("type ZipCode 80202");
            await phone.Send("tap Search");
            await phone.Send("tap Lanrovo Denver Pavilions 15");
            return await phone.Send("tap Home");
        }

        private static string NextShowtime(BackendServer backend, int theaterId) => Seed.Week
            .SelectMany(date => backend.Data.Movies.SelectMany(movie => backend.Data.Showtimes(theaterId, movie.LanrovoId, date)))
            .Where(s => s.StartTime > DateTime.Now)
            .Min(s => s.StartTime)
            .ToString("h:mm tt");

        [Fact]
        public async Task GoNowBuysASellableShowtimeAndSaysWhenOneHasPassed()
        {
            await using var backend = await BackendServer.StartAsync();
            backend.Data.HotMovieId = 0;
            await using (var phone = await PhoneSession.Start(backend))
            {
                var home = await GoNowAtDenver(phone);
                Assert.True(At(home, "Starting Soon at:") < At(home, NextShowtime(backend, 105)));
                Assert.Contains("[Web ", await phone.Send($"tap {NextShowtime(backend, 105)}"));
            }

            // Online sales now close a day before the show, so every showtime the panel lists has
            // passed its sale time.
            backend.Data.Settings["ShowtimeCutoffMinutes"] = "-1440";
            await using (var phone = await PhoneSession.Start(backend))
            {
                await GoNowAtDenver(phone);
                var alert = await phone.Send($"tap {NextShowtime(backend, 105)}");
                Assert.Contains("[Alert] Showtime Not Available: The showtime you selected has passed.", alert);
                var refreshed = await phone.Send("answer Refresh Page");

                Assert.DoesNotContain("[Alert]", refreshed);
                Assert.Contains("Starting Soon at:", refreshed);
            }
        }

        [Fact]
        public async Task PromoAndBulletinLinksGoThroughTheAppsUrlNavigation()
        {
            await using var backend = await BackendServer.StartAsync();
            backend.Data.HotMovieId = 0;
            backend.Data.HomePromos.Reverse();
            await using var phone = await PhoneSession.Start(backend);
            await phone.Send("tap Skip");

            Assert.Contains("Buy Gift Cards", await phone.Send("tap Give the gift of movies"));
            Assert.Contains($"[Browser] {backend.Url}/info/buy-gift-cards", await phone.Send("tap Shop Gift Cards"));
            await phone.Send("tap Close");
            Assert.Contains("Tabs: Home | *Movies*", await phone.Send("tap See Movies"));
        }

        [Fact]
        public async Task MembersWelcomeShowsOnceAndLearnMoreOpensItsPage()
        {
            await using var backend = await BackendServer.StartAsync();
            backend.Data.HotMovieId = 0;
            await using var phone = await PhoneSession.Start(backend);
            await phone.Send("tap Skip");

            var welcome = await TicketTests.SignIn(phone, "bob@example.com", "Secret123!");
            Assert.Contains("== WelcomeToMovieClubPlatinumPopUpPage ==", welcome);
            Assert.Contains("Welcome to Movie Club Platinum", welcome);

            var page = await phone.Send("tap Learn More");
            Assert.Contains($"[Web {backend.Url}/info/movie-club-platinum]", page);
            Assert.Contains("The top tier of Movie Club.", page);
            Assert.DoesNotContain("WelcomeToMovieClubPlatinumPopUpPage", await phone.Send("back"));
        }

        [Fact]
        public async Task EnablingPushFromThePromptRegistersTheDeviceForPush()
        {
            await using var backend = await BackendServer.StartAsync();
            backend.Data.HotMovieId = 0;
            await using var phone = await PhoneSession.Start(backend);
            var home = await phone.Send("tap Skip");
            Assert.Contains("Don't Miss Anything", home);

            var enabled = await phone.Send("tap Enable Push Notifications");

            Assert.Contains("[System] Allow Lanrovo to send you notifications? Allow", enabled);
            Assert.DoesNotContain("Don't Miss Anything", enabled);
            Assert.Contains(backend.Data.Registrations, r => r.EnablePushNotifications == true && r.PnsToken == "phone-push-token");
        }
    }
}
