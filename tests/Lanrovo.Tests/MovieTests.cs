using System;
using System.Threading.Tasks;
using Lanrovo.MobileApiServer;
using Xunit;

namespace Lanrovo.Tests
{
    /// <summary>
    /// The Movies tab, sort and filter, the quick view, movie details and showtimes,
    /// trailers and the watch list.
    /// </summary>
    public class MovieTests
    {
        private const int Ann = 7001;

        private static Task<string> SignInAsAnn(PhoneSession phone) => phone.SignIn("ann@example.com", "Passw0rd!");

        /// <summary>
        /// The movie list of the Movies tab: what follows the category tabs (the featured
        /// scroller above them shows movies too).
        /// </summary>
        private static string List(string screen) => screen.Substring(screen.IndexOf("Coming Soon\n") + 12);

        /// <summary>
        /// A toast closes itself after a few seconds.
        /// </summary>
        private static async Task<string> AfterToast(PhoneSession phone)
        {
            await Task.Delay(3500);
            return await phone.Send("show");
        }

        [Fact]
        public async Task MoviesTabListsEachCategoryAndFollowsTheLocation()
        {
            await using var phone = await PhoneSession.Start();
            await phone.Send("tap Skip");

            // The link opens the tab at its category before the tab has ever loaded.
            var comingSoon = List(await phone.Send($"open {phone.Backend.Url}/movies/coming-soon"));
            Assert.Contains("The Winter Heist", comingSoon);
            Assert.Contains("Deep Blue Frontier", comingSoon);
            Assert.DoesNotContain("Midnight Express Line", comingSoon);

            var nowPlaying = List(await phone.Send("tap Now Playing"));
            Assert.Contains("Galaxy Runners", nowPlaying);
            Assert.Contains("Mountain Echoes", nowPlaying);
            Assert.DoesNotContain("The Winter Heist", nowPlaying);

            var nearby = await phone.Send("tap Use My Location");
            Assert.Contains("Movies Near You", nearby);
            nearby = List(nearby);
            Assert.Contains("Galaxy Runners", nearby);
            Assert.DoesNotContain("Mountain Echoes", nearby);
        }

        [Fact]
        public async Task FilterChipsRemoveOneByOneAndClearThenSortBringsEveryMovieBack()
        {
            await using var phone = await PhoneSession.Start();
            await phone.Send("tap Skip");
            await phone.Send("tap Movies");
            await phone.Send("tap ic_filter");
            await phone.Send("tap Rating");
            await phone.Send("tap Genre");
            await phone.Send("tap R");
            await phone.Send("tap Family");
            var none = await phone.Send("tap Apply");
            Assert.Contains("No Now Playing movies found for selected filters.", none);

            // The first chip's close button drops the rating; the genre stays.
            var family = List(await phone.Send("tap filter_chip_close"));
            Assert.Contains("Summer of Small Things", family);
            Assert.Contains("Galaxy Runners", family);
            Assert.DoesNotContain("Midnight Express Line", family);

            await phone.Send("tap ic_filter");
            Assert.Contains("[x]\nFamily", await phone.Send("tap Genre"));
            Assert.DoesNotContain("[x]", await phone.Send("tap Clear Filters"));
            await phone.Send("tap Alphabetical");
            var all = List(await phone.Send("tap Apply"));
            Assert.Contains("Galaxy Runners", all);
            Assert.Contains("Midnight Express Line", all);
            Assert.DoesNotContain("No Now Playing movies", all);
            Assert.True(all.IndexOf("Letters to Marseille") < all.IndexOf("The Last Lighthouse"));
        }

        [Fact]
        public async Task QuickViewSendsAGuestToSignInAndAddsForTheCustomer()
        {
            await using var backend = await BackendServer.StartAsync();
            await using var phone = await PhoneSession.Start(backend);
            await phone.Send("tap Skip");
            await phone.Send("tap Movies");

            var quickView = await phone.Send("hold Galaxy Runners");
            Assert.Contains("== MovieInfoPopUpPage ==", quickView);
            Assert.Contains("[Button Play Trailer]", quickView);
            Assert.Contains("== SignInPage ==", await phone.Send("tap Watch List"));

            await SignInAsAnn(phone);
            await phone.Send("hold Galaxy Runners");
            Assert.Contains("Added to your watch list", await phone.Send("tap Watch List"));
            Assert.Contains(5002, backend.Data.WatchList(Ann));

            await AfterToast(phone);
            Assert.Contains("== Galaxy Runners ==", await phone.Send("tap Learn More"));
        }

        [Fact]
        public async Task MovieDetailsShowTheNearestTheatreFirstAndAShowtimeLeadsToBuying()
        {
            await using var phone = await PhoneSession.Start();
            await phone.Send("tap Skip");
            await phone.Send("tap Movies");

            var details = await phone.Send("tap Galaxy Runners");
            Assert.Contains("Two young pilots race across the stars", details);
            Assert.Contains("Find Showtimes Near You", details);

            var nearYou = await phone.Send("tap Use My Location");
            Assert.Contains("Showtimes Near You", nearYou);
            Assert.True(nearYou.IndexOf("Lanrovo Power & Light 12") < nearYou.IndexOf("Lanrovo Plaza 8"));
            Assert.Contains("ic_reald3d", nearYou);
            Assert.DoesNotContain("Lanrovo Denver Pavilions 15", nearYou);

            var day = DateTime.Today.AddDays(2);
            await phone.Send($"tap {day:M/%d}");
            var buy = await phone.Send("tap 7:00 PM");
            Assert.Contains("== BuyTicketsPurchasePage ==", buy);
            Assert.Contains("TicketSeatMap/Mobile?TheaterId=101&LanrovoMovieId=5002", buy);
            Assert.Contains($"Showtime={day:yyyy-MM-dd}T19:00:00", buy);
        }

        [Fact]
        public async Task TheSelectedTheatreComesFirstInAMoviesShowtimes()
        {
            await using var phone = await PhoneSession.Start();
            await phone.Send("tap Skip");
            await phone.Send("tap Movies");
            await phone.Send("tap Galaxy Runners");
            await phone.Send("tap Use My Location");
            await phone.Send("tap Lanrovo Plaza 8");
            await phone.Send("back");
            await phone.Send("back");
            // Without the "Near You" chip the list no longer follows the location.
            Assert.Contains("Browse Movies", await phone.Send("tap filter_chip_close"));

            var atPlaza = await phone.Send("tap Iron Orchard");
            Assert.Contains("Showtimes\n", atPlaza);
            Assert.True(atPlaza.IndexOf("Lanrovo Plaza 8") < atPlaza.IndexOf("Lanrovo Power & Light 12"));
        }

        [Fact]
        public async Task ShowtimesByZipFollowTheZipAndAnUnknownZipFindsNoTheatreUntilCorrected()
        {
            await using var phone = await PhoneSession.Start();
            await phone.Send("tap Skip");
            await phone.Send("tap Movies");
            await phone.Send("tap Galaxy Runners");
            await phone.Send("type ZIP 1234");
            Assert.Contains("No theatres found near 1234", await phone.Send("tap Search"));

            // The ZIP can be corrected after a search that found nothing.
            await phone.Send("type ZIP 80202");
            var denver = await phone.Send("tap Search");
            Assert.Contains("Showtimes Near 80202", denver);
            Assert.Contains("Lanrovo Denver Pavilions 15", denver);
            Assert.DoesNotContain("Lanrovo Plaza 8", denver);

            var list = await phone.Send("back");
            Assert.Contains("Movies Near 80202", list);
            Assert.Contains("Mountain Echoes", list);
            // A movie opened from the list shows its showtimes near the list's ZIP.
            Assert.Contains("Lanrovo Denver Pavilions 15", await phone.Send("tap Mountain Echoes"));
        }

        [Fact]
        public async Task TrailersOpenThePlayerPagesWithTheVideoAddress()
        {
            await using var backend = await BackendServer.StartAsync();
            await using var phone = await PhoneSession.Start(backend);
            await phone.Send("tap Skip");
            await phone.Send("tap Movies");

            await phone.Send("tap Galaxy Runners");
            var trailer = await phone.Send("tap icon_play_overlay");
            Assert.Contains("== Trailer ==", trailer);
            Assert.Contains("/trailers/galaxy-runners.mp4]", trailer);

            await phone.Send("back");
            await phone.Send("back");
            await phone.Send("tap Mountain Echoes");
            var video = await phone.Send("tap icon_play_overlay");
            Assert.Contains("== PlayYouTubeVideoPage ==", video);
            Assert.Contains("/videos/youtube/mountain-echoes]", video);
        }

        /// <summary>
        /// The card of a movie without showtimes runs the page's watch list command.
        /// </summary>
        [Fact]
        public async Task NoShowtimesCardAddsToTheWatchList()
        {
            await using var phone = await PhoneSession.Start();
            await phone.Send("tap Skip");
            await phone.Send("tap Movies");
            await phone.Send("tap Coming Soon");
            await phone.Send("tap Deep Blue Frontier");
            await phone.Send("tap Use My Location");
            Assert.Contains("== SignInPage ==", await phone.Send("tap Add to Watch List"));
            await SignInAsAnn(phone);
            await phone.Send("tap Add to Watch List");
            Assert.Contains("Added to Your Watch List", await AfterToast(phone));
            Assert.Contains(5008, phone.Backend.Data.WatchList(Ann));
        }

        [Fact]
        public async Task CityChosenInSearchListsTheMoviesNearIt()
        {
            await using var phone = await PhoneSession.Start();
            await phone.Send("tap Skip");
            await phone.Send("tap Not Now");
            await phone.Send("tap Movies");
            await phone.Send("tap Search");
            await phone.Send("type Search olathe");
            Assert.Contains("Theatres Near Olathe, KS", await phone.Send("tap Olathe, KS"));
            var movies = await phone.Send("tap Movies");
            Assert.Contains("Movies Near Olathe, KS", movies);
            Assert.Contains("Midnight Express Line", List(movies));
        }

        [Fact]
        public async Task FeaturedPromoButtonOpensItsMovie()
        {
            await using var phone = await PhoneSession.Start();
            await phone.Send("tap Skip");
            Assert.Contains("The crew is back for one last job.", await phone.Send("tap Movies"));
            Assert.Contains("== The Winter Heist ==", await phone.Send("tap Join the Heist"));
        }

        [Fact]
        public async Task WatchListAddsFromDetailsAndRemovesOnItsPageAndOnHome()
        {
            await using var backend = await BackendServer.StartAsync();
            backend.Data.HotMovieId = 0;
            await using var phone = await PhoneSession.Start(backend);
            await phone.Send("tap Skip");
            await phone.Send("tap Movies");
            await phone.Send("tap Galaxy Runners");
            Assert.Contains("== SignInPage ==", await phone.Send("tap Watch"));
            await SignInAsAnn(phone);

            Assert.Contains("Added to Watch List", await phone.Send("tap Watch"));
            await AfterToast(phone);
            await phone.Send("back");
            await phone.Send("tap More");
            var page = await phone.Send("tap Watch List");
            Assert.Contains("Now Playing", page);
            Assert.Contains("Galaxy Runners", page);
            Assert.Contains("Opens", page);
            Assert.Contains("The Winter Heist", page);

            var removed = await phone.Send("tap ic_swipe_delete The Winter Heist");
            Assert.Contains("The Winter Heist removed from watch list", removed);
            Assert.Equal(new[] { 5002 }, backend.Data.WatchList(Ann));

            await AfterToast(phone);
            await phone.Send("back");
            var home = await phone.Send("tap Home");
            Assert.Contains("Watch List", home);
            Assert.DoesNotContain("The Winter Heist", home.Substring(home.LastIndexOf("Watch List", StringComparison.Ordinal)));
            await phone.Send("tap ic_watch_list_active");
            Assert.Empty(backend.Data.WatchList(Ann));
        }
    }
}
