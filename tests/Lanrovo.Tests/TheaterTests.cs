using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Lanrovo.MobileApiServer;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Xunit;

namespace Lanrovo.Tests
{
    /// <summary>
    /// Finding theatres, favourites, my theatre, its showtimes by date, its info and
    /// sharing a showtime.
    /// </summary>
    public class TheaterTests
    {
        private static async Task<string> FindNear(PhoneSession phone, string zip)
        {
            await phone.Send("tap Theatres");
            await phone.Send("tap Nearby");
            await phone.Send($"type ZIP {zip}");
            return await phone.Send("tap Search");
        }

        private static void InOrder(string screen, params string[] texts)
        {
            var positions = texts.Select(t => screen.IndexOf(t, StringComparison.Ordinal)).ToList();
            Assert.DoesNotContain(-1, positions);
            Assert.Equal(positions.OrderBy(p => p), positions);
        }

        [Fact]
        public async Task SearchByZipListsTheatresOrSaysNoneAreNear()
        {
            await using var phone = await PhoneSession.Start();
            await phone.Send("tap Skip");
            Assert.Contains("No theatres found near 80903", await FindNear(phone, "80903"));

            // The ZIP can be corrected after a search that found nothing.
            var overlandPark = await FindNear(phone, "66211");
            Assert.Contains("Theatres Near 66211", overlandPark);
            Assert.Contains("Lanrovo Overland Park 16", overlandPark);
        }

        [Fact]
        public async Task SearchNearMeShowsAsManyTheatresAsEachScreenAsksFor()
        {
            await using var backend = await BackendServer.StartAsync();
            for (int i = 1; i <= 6; i++)
                backend.Data.Theaters.Add(new BasicTheater { Id = 900 + i, Name = $"Test Screens {i}", City = "Kansas City", StateAbbreviation = "MO", ZipCode = "64106", Latitude = 39.10f + i / 100f, Longitude = -94.57f });
            backend.Data.HotMovieId = 0;
            await using var phone = await PhoneSession.Start(backend);
            await phone.Send("tap Skip");
            await phone.Send("tap Theatres");

            var nearby = await phone.Send("tap Use My Location");
            Assert.Contains("Theatres Near You", nearby);
            Assert.Equal(10, CountOf(nearby, "[Image ic_unfavorite.png]"));
            Assert.DoesNotContain("Lanrovo Olathe Station 14", nearby);

            var home = await phone.Send("tap Home");
            Assert.Contains("Theatres Near You", home);
            Assert.Equal(5, CountOf(home, "[Image ic_unfavorite.png]"));
        }

        private static int CountOf(string screen, string text) => screen.Split(text).Length - 1;

        [Fact]
        public async Task FavouritesStayInStepAcrossTabsHomeAndTheServer()
        {
            await using var backend = await BackendServer.StartAsync();
            backend.Data.HotMovieId = 0;
            backend.Data.Settings["EnableHomeWatchListView"] = "false";
            backend.Data.Settings["EnableRecommendedMovies"] = "false";
            await using var phone = await PhoneSession.Start(backend);
            await phone.Send("tap Skip");
            await phone.Send("tap Sign In");
            await phone.Send("type Email ann@example.com");
            await phone.Send("type Password Passw0rd!");
            Assert.Contains("Hi, Ann", await phone.Send("tap Sign In"));

            var favorites = await phone.Send("tap Theatres");
            Assert.Contains("[Image ic_favorite.png]\nLanrovo Power & Light 12", favorites);

            await FindNear(phone, "64111");
            var starred = await phone.Send("tap ic_unfavorite.png Lanrovo Plaza 8");
            Assert.Contains("[Image ic_favorite.png]\nLanrovo Plaza 8", starred);
            Assert.Equal(new[] { 101, 102 }, Ann(backend).FavoriteTheaters.Select(f => f.Id));

            favorites = await phone.Send("tap Favorites");
            InOrder(favorites, "Lanrovo Power & Light 12", "Lanrovo Plaza 8");
            var home = await phone.Send("tap Home");
            InOrder(home.Substring(home.IndexOf("Your Favorite Theatres", StringComparison.Ordinal)), "Lanrovo Power & Light 12", "Lanrovo Plaza 8");

            await phone.Send("tap Theatres");
            await phone.Send("tap Favorites");
            var removed = await phone.Send("tap ic_favorite.png Lanrovo Power & Light 12");
            Assert.Equal(new[] { 102 }, Ann(backend).FavoriteTheaters.Select(f => f.Id));
            Assert.Contains("[Image ic_unfavorite.png]\nLanrovo Power & Light 12", await phone.Send("tap Nearby"));
            home = await phone.Send("tap Home");
            Assert.Contains("Lanrovo Plaza 8", home);
            Assert.DoesNotContain("Lanrovo Power & Light 12", home.Substring(home.IndexOf("Your Favorite Theatres", StringComparison.Ordinal)));
        }

        private static Customer Ann(BackendServer backend) => backend.Data.CustomerByEmail("ann@example.com").Customer;

        [Fact]
        public async Task AGuestsFavouritesAreKeptOnThePhone()
        {
            var data = Directory.CreateTempSubdirectory("lanrovo-phone-").FullName;
            await using var backend = await BackendServer.StartAsync();
            backend.Data.HotMovieId = 0;
            await using (var phone = await PhoneSession.Start(backend, data))
            {
                await phone.Send("tap Skip");
                await FindNear(phone, "64111");
                var starred = await phone.Send("tap ic_unfavorite.png Lanrovo Plaza 8");
                Assert.DoesNotContain("[Alert]", starred);
                Assert.Contains("[Image ic_favorite.png]\nLanrovo Plaza 8", starred);
                Assert.Contains("[Image ic_favorite.png]\nLanrovo Plaza 8", await phone.Send("tap Favorites"));
            }
            await using (var again = await PhoneSession.Start(backend, data))
            {
                var home = again.Screen;
                Assert.Contains("[Image ic_favorite.png]\nLanrovo Plaza 8", home.Substring(home.IndexOf("Your Favorite Theatres", StringComparison.Ordinal)));
            }
            Directory.Delete(data, true);
        }

        [Fact]
        public async Task ChoosingATheatreMakesItTheTheatreTabAndChoosingItAgainGoesThere()
        {
            await using var backend = await BackendServer.StartAsync();
            backend.Data.HotMovieId = 0;
            await using var phone = await PhoneSession.Start(backend);
            await phone.Send("tap Skip");
            await FindNear(phone, "64105");

            var plaza = await phone.Send("tap Lanrovo Plaza 8");
            Assert.Contains("Tabs: Home | Movies | *Theatre* | Rewards | More", plaza);
            Assert.Contains("4700 Broadway Blvd, Kansas City, MO 64111", plaza);

            await phone.Send("tap Change Theatre");
            var overlandPark = await phone.Send("tap Lanrovo Overland Park 16");
            Assert.Contains("*Theatre*", overlandPark);
            Assert.Contains("11701 Nall Ave, Overland Park, KS 66211", overlandPark);
            Assert.Contains("Parking Lot Repairs", overlandPark);

            await phone.Send("tap Home");
            await phone.Send("type ZIP 66211");
            await phone.Send("tap Search");
            var again = await phone.Send("tap Lanrovo Overland Park 16 Overland Park");
            Assert.Contains("*Theatre*", again);
            Assert.Contains("11701 Nall Ave", again);
        }

        [Fact]
        public async Task TheatreShowsItsShowtimesForTheChosenDateSortedByMovieOrTime()
        {
            await using var backend = await BackendServer.StartAsync();
            backend.Data.Movie(5007).OpenDate = DateTime.Today.AddDays(2);
            await using var phone = await PhoneSession.Start(backend);
            await phone.Send("tap Skip");
            await FindNear(phone, "64105");

            var today = await phone.Send("tap Lanrovo Power & Light 12");
            var header = today.Substring(0, today.IndexOf("[Button Sort by Time]", StringComparison.Ordinal));
            Assert.Contains("The Winter Heist", header);
            Assert.Contains("promo-tuesday.jpg", header);
            Assert.Contains("Expanded Menu", header);
            Assert.DoesNotContain("The Winter Heist", Showtimes(today));
            InOrder(Showtimes(today), "Galaxy Runners", "Iron Orchard", "Letters to Marseille", "Midnight Express Line", "Summer of Small Things", "The Last Lighthouse");

            var opening = await phone.Send("tap " + DateTime.Today.AddDays(2).ToString("M/d", CultureInfo.InvariantCulture));
            InOrder(Showtimes(opening), "Galaxy Runners", "The Last Lighthouse", "The Winter Heist");

            var byTime = Showtimes(await phone.Send("tap Sort by Time"));
            InOrder(byTime, "12:30 PM", "12:45 PM", "1:00 PM", "3:45 PM", "4:00 PM", "7:00 PM", "9:30 PM", "10:00 PM");
            Assert.Contains("The Winter Heist", byTime);
        }

        private static string Showtimes(string screen) => screen.Substring(screen.IndexOf("[Button Sort by", StringComparison.Ordinal));

        [Fact]
        public async Task TheatreInfoDialsMailsAndShowsAmenitiesOrSaysWhyNot()
        {
            await using var phone = await PhoneSession.Start();
            await phone.Send("tap Skip");
            await FindNear(phone, "64105");
            await phone.Send("tap Lanrovo Power & Light 12");

            var expanded = await phone.Send("tap ic_expand.png");
            Assert.Contains("[PhoneDialer] 8165550101", await phone.Send("tap 8165550101"));
            Assert.Contains("[Email] to powerlight@lanrovo.example", await phone.Send("tap powerlight@lanrovo.example"));

            var imax = await phone.Send("tap IMAX");
            Assert.Contains("== TheaterAmenitiesPopupPage ==", imax);
            Assert.Contains("Crystal-clear images and heart-pounding sound", imax);
            Assert.DoesNotContain("Learn More", imax);
            await phone.Send("tap Close");
            Assert.Contains("Learn More", await phone.Send("tap Bar / Alcohol"));
            Assert.Contains("/info/menu/101", await phone.Send("tap Learn More"));

            File.WriteAllText(Path.Combine(phone.DataFolder, "no-email-account"), "");
            var noMail = await phone.Send("tap powerlight@lanrovo.example");
            Assert.Contains("[Alert] Can't send email: Could not find an email client or account on this device.", noMail);
            await phone.Send("answer OK");

            await phone.Send("tap Change Theatre");
            var olathe = await phone.Send("tap Lanrovo Olathe Station 14");
            Assert.Contains("Opening soon", olathe);
            Assert.DoesNotContain("[Image ic_phone.png]", olathe);
            Assert.DoesNotContain("[Image ic_email.png]", olathe);
        }

        [Fact]
        public async Task SharingShowtimesSendsALinkForEachTimePicked()
        {
            await using var backend = await BackendServer.StartAsync();
            await using var phone = await PhoneSession.Start(backend);
            await phone.Send("tap Skip");
            await FindNear(phone, "64105");
            await phone.Send("tap Lanrovo Power & Light 12");
            var day = DateTime.Today.AddDays(3);
            await phone.Send("tap " + day.ToString("M/d", CultureInfo.InvariantCulture));

            var popup = await phone.Send("tap Share");
            Assert.Contains("Share Showtimes", popup);
            Assert.Contains("Galaxy Runners\n" + day.ToString("dddd, MMMM d") + "\nLanrovo Power & Light 12", popup);
            Assert.DoesNotContain("[Share]", await phone.Send("tap Share"));

            await phone.Send("tap 7:00 PM");
            await phone.Send("tap 9:30 PM");
            var shared = (await phone.Send("tap Share")).Split('\n').Single(l => l.StartsWith("[Share]"));
            var evening = backend.Data.Showtimes(101, 5002, day).Where(s => s.PrintTypeName == "Standard" && s.StartTime.Hour >= 19).ToList();
            Assert.StartsWith("[Share] Galaxy Runners: Let's go see Galaxy Runners!", shared);
            Assert.Contains($"7:00 PM | {backend.Url}/TicketSeatMap/?TheaterId=101&ShowtimeId={evening[0].Id}&LanrovoMovieId=5002&Showtime={day:yyyy-MM-dd}T19:00:00&TalvabexAction=share", shared);
            Assert.Contains($"9:30 PM | {backend.Url}/TicketSeatMap/?TheaterId=101&ShowtimeId={evening[1].Id}&LanrovoMovieId=5002&Showtime={day:yyyy-MM-dd}T21:30:00&TalvabexAction=share", shared);
            Assert.DoesNotContain("12:30 PM", shared);

            await phone.Send("tap All Showtimes");
            Assert.DoesNotContain("[Share]", await phone.Send("tap Share"));
            await phone.Send("tap All Showtimes");
            var all = (await phone.Send("tap Share")).Split('\n').Single(l => l.StartsWith("[Share]"));
            Assert.Equal(4, all.Split("TalvabexAction=share").Length - 1);
        }
    }
}
