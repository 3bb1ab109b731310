/*
 * Routes a web URL from the app's site to an in-app page, the embedded video player or the
 * external browser. OpenUrl is the single entry point. It checks for an ignore action, records UTM
 * campaign parameters and takes the first path segment as a controller name. When the URL sits
 * under the environment's base web URL and that name is in the supported list, NavigateToPage
 * passes it to a per-section handler. Each handler reads later segments and query values, sends
 * logged-out users to sign-in with a RequestedBy marker, and opens the external browser when it
 * cannot handle the URL.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using Lanrovo.Mobile.Forms.Constants;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Mobile.Forms.Views;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Services
{
    /// <summary>
    /// Keeps no per-URL state. Every call parses its own Uri and query, so the only shared state is
    /// the injected navigation and video services, the push helper and the supported path list.
    /// </summary>
    public class TalvabexUnifiedUrlNavFacade : ITalvabexUnifiedUrlNavFacade
    {
        /// <summary>
        /// Most handlers dereference this service without a null check, unlike the video service
        /// below.
        /// </summary>
        ITalvabexNavigationService _navigationService;
        ITalvabexVideoService _talvabexVideoService;

        /// <summary>
        /// Built in the constructor around the injected IPushNotificationHelper and used only by
        /// EnablePushNotifications.
        /// </summary>
        readonly Lanrovo.Mobile.Forms.Utilities.PushNotificationSettingsHelper _pushNotificationSettingsHelper;

        /// <summary>
        /// The path constants are matched against the lower-cased first segment in NavigateToPage,
        /// so each must stay lower case for its switch case to be reachable.
        /// </summary>
        const string MOVIES_PATH = "movies";
        const string MOVIE_REWARDS_PATH = "movie-rewards";
        const string GIFTS_PATH = "gifts";
        const string ACCOUNT_PATH = "account";
        const string CONFIRMATION_PATH = "confirmation";
        const string TICKET_SEAT_MAP_PATH = "ticketseatmap";
        const string SIAT_PATH = "food-and-drink";
        const string HOME_PATH = "";
        const string SHOWTIME_QRCODE_MODAL_PATH = "showtime-qrcode";
        const string ENABLE_PUSH_PATH = "enable-push";
        const string ENABLE_EMAIL_PATH = "enable-email";
        const string OSCARS_MOVIE_WEEK_PATH = "specialevent";

        /// <summary>
        /// Allow list for IsSupportedPath; a path constant missing here is never routed in-app,
        /// even if NavigateToPage has a case for it.
        /// </summary>
        List<string> supportedPaths = new List<string>()
            {
                MOVIES_PATH, MOVIE_REWARDS_PATH, GIFTS_PATH, ACCOUNT_PATH,
                CONFIRMATION_PATH, TICKET_SEAT_MAP_PATH, SIAT_PATH, HOME_PATH, SHOWTIME_QRCODE_MODAL_PATH,
                ENABLE_PUSH_PATH, ENABLE_EMAIL_PATH, OSCARS_MOVIE_WEEK_PATH
            };

        public TalvabexUnifiedUrlNavFacade(ITalvabexNavigationService navigationService, ITalvabexVideoService videoService, IPushNotificationHelper pushNotificationHelper)
        {
            _navigationService = navigationService;
            _talvabexVideoService = videoService;
            _pushNotificationSettingsHelper = new Lanrovo.Mobile.Forms.Utilities.PushNotificationSettingsHelper(pushNotificationHelper);
        }

        /// <summary>
        /// Does nothing on null or blank input. A non-empty string that is not an absolute URI
        /// makes the Uri constructor throw, first inside ShouldIgnoreUrl, and the exception reaches
        /// the caller.
        /// </summary>
        public async Task OpenUrl(string unifiedNavUrl)
        {
            MobileApp.Instance.TraceDebug(GetType().Name, "OpenUrl: " + unifiedNavUrl);
            // if url empty return
            if (string.IsNullOrWhiteSpace(unifiedNavUrl))
                return;

            // if should ignore url; open url in external browser
            if (ShouldIgnoreUrl(unifiedNavUrl))
            {
                // URLs marked with the ignore action skip campaign measurement and routing
                // entirely. They go to the system browser after UrlHelper.ReplaceHost is given the
                // mobile host name.
                await Browser.OpenAsync(UrlHelper.ReplaceHost(unifiedNavUrl, "mobile.lanrovo.com"), BrowserLaunchMode.External);
                return;
            }

            // Runs before routing, so campaign parameters are recorded for every non-ignored URL,
            // including ones that end up in the external browser.
            MeasureCampaign(unifiedNavUrl);

            Uri unifiedNavUri = new Uri(unifiedNavUrl);
            string controllerName = unifiedNavUri.Segments?.Length >= 2 ? unifiedNavUri.Segments[1] : string.Empty;

            // if controller name has a '/', remove it.
            if (controllerName.Contains("/"))
                controllerName = controllerName.Replace("/", string.Empty);

            // In-app routing needs both checks: the URL must start with the environment base URL
            // plus this path, and the first segment must be in supportedPaths. Otherwise, when the
            // setting is on, a URL the video service recognises plays in the embedded player, and
            // everything else opens externally.
            if (IsSupportedNavUrl(unifiedNavUrl, unifiedNavUri.AbsolutePath) && IsSupportedPath(controllerName))
                await NavigateToPage(unifiedNavUri, controllerName);
            else if (MobileApp.Instance.Settings.EnableEmbeddedVideoPlayer && IsVideo(unifiedNavUrl))
                await NavigateToVideo(unifiedNavUrl);
            else
                await Xamarin.Essentials.Browser.OpenAsync(unifiedNavUri, BrowserLaunchMode.External);
        }

        public bool IsSupportedNavUrl(string navUrl, string supportedPath)
        {
            string environmentUrl = MobileApp.Instance.AppEnvironment.BaseWebUrl + supportedPath;
            string environmentUrlToHttps = environmentUrl.Replace("http://", "https://");

            // Only the incoming URL is rewritten to the www host; the environment URL is used as
            // configured.
            if (navUrl.Contains("https://lanrovo.com"))
                navUrl = navUrl.Replace("https://lanrovo.com", "https://www.lanrovo.com");

            return navUrl.StartsWith(environmentUrl, StringComparison.OrdinalIgnoreCase)
            || navUrl.StartsWith(environmentUrl + "/", StringComparison.OrdinalIgnoreCase)
            || navUrl.StartsWith(environmentUrlToHttps, StringComparison.OrdinalIgnoreCase)
            || navUrl.StartsWith(environmentUrlToHttps + "/", StringComparison.OrdinalIgnoreCase);
        }

        public bool IsSupportedPath(string path)
        {
            // Ignores case, so "Movies" passes here; NavigateToPage lower-cases the name before
            // its switch to match.
            return supportedPaths.Contains(path, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Each case pulls the segment it needs; index 2 is the segment after the controller name
        /// and is empty when the URL has none. Cases that cannot use the URL open it in the
        /// external browser.
        /// </summary>
        async Task NavigateToPage(Uri unifiedNavUri, string controllerName)
        {
            switch (controllerName.ToLowerInvariant())
            {
                case MOVIES_PATH:
                    {
                        // /movies/awesome-movie gives "awesome-movie", while /movies gives an
                        // empty string and selects the Movies tab.
                        string movieNameSegment = unifiedNavUri.Segments?.Length >= 3 ? unifiedNavUri.Segments[2] : string.Empty;
                        await NavigateToMoviesPage(unifiedNavUri, movieNameSegment);
                    }
                    break;
                case MOVIE_REWARDS_PATH:
                    {
                        string movieNameSegment = unifiedNavUri.Segments?.Length >= 3 ? unifiedNavUri.Segments[2] : string.Empty;
                        await NavigateToMovieRewardsPage(unifiedNavUri, movieNameSegment);
                    }
                    break;
                case GIFTS_PATH:
                    await NavigateToGiftsPage();
                    break;
                case ACCOUNT_PATH:
                    string accountSegment = unifiedNavUri.Segments?.Length >= 3 ? unifiedNavUri.Segments[2] : string.Empty;
                    // "purchases" matches only when it is the last segment, since earlier segments
                    // keep their trailing slash; NavigateToAccountPage repeats the same check in
                    // its own switch.
                    if (accountSegment.Equals("purchases", StringComparison.OrdinalIgnoreCase))
                    {
                        await NavigateToTransactionsPage();
                    }
                    else
                    {
                        await NavigateToAccountPage(unifiedNavUri, accountSegment);
                    }
                    break;
                case CONFIRMATION_PATH:
                    string confirmationIdSegment = unifiedNavUri.Segments?.Length >= 3 ? unifiedNavUri.Segments[2] : string.Empty;
                    await NavigateToConfirmationPage(unifiedNavUri, confirmationIdSegment);
                    break;
                case TICKET_SEAT_MAP_PATH:
                    string segment = unifiedNavUri.Segments?.Length >= 2 ? unifiedNavUri.Segments[1] : string.Empty;
                    if (string.IsNullOrWhiteSpace(segment))
                    {
                        // fall back to opening in external web browser
                        await Xamarin.Essentials.Browser.OpenAsync(unifiedNavUri, BrowserLaunchMode.External);
                    }
                    else
                    {
                        // Builds a ticket purchase modal from the theater, movie and showtime
                        // query values; any failure inside opens the URL externally.
                        await NavigateToTicketSeatMap(unifiedNavUri);
                    }
                    break;
                case SIAT_PATH:
                    // Only /food-and-drink/mobile is handled in-app; any other sub-path, or the
                    // bare /food-and-drink, opens in the external browser.
                    var siatSegment = unifiedNavUri.Segments?.Length >= 3 ? unifiedNavUri.Segments[2] : string.Empty;
                    // redirect only food and drink Urls that go to /food-and-drink/mobile
                    if (siatSegment.Equals("mobile", StringComparison.OrdinalIgnoreCase)) 
                    {
                        await NavigateToSiatPage(unifiedNavUri);
                    }
                    else
                    {
                        // fall back to opening in external web browser
                        await Xamarin.Essentials.Browser.OpenAsync(unifiedNavUri, BrowserLaunchMode.External);
                    }
                    break;
                case HOME_PATH:
                    // Synchronous: SetActiveTab queues the tab change on the main thread and
                    // returns before it runs.
                    NavigateToHomePage();
                    break;
                case SHOWTIME_QRCODE_MODAL_PATH:
                    await NavigateToTicketQRCodeModal(unifiedNavUri);
                    break;
                case ENABLE_PUSH_PATH:
                    await EnablePushNotifications();
                    break;
                case (ENABLE_EMAIL_PATH):
                    await NavigateToEnableEmail();
                    break;
                case (OSCARS_MOVIE_WEEK_PATH):
                    // Leads to the special-event passes purchase, through sign-in when needed.
                    await NavigateToDFBPurchase();
                    break;
                default:
                    {
                        // Fall back to opening in external web browser
                        await Xamarin.Essentials.Browser.OpenAsync(unifiedNavUri, BrowserLaunchMode.External);
                    }
                    break;
            }
        }

        /// <summary>
        /// Returns true on every path, so the bool carries no success signal. The tab cases return
        /// before the query is parsed, so /movies?showdate=... with no title still just selects the
        /// tab.
        /// </summary>
        async Task<bool> NavigateToMoviesPage(Uri unifiedNavUri, string movieNameSegment)
        {
            // 1) /movies -> Select Movie Tab
            if (string.IsNullOrWhiteSpace(movieNameSegment))
            {
                SetActiveTab(MainPageTab.Movies);
                return true;
            }

            // 2) /movies/coming-soon
            if (movieNameSegment.Trim().Equals("coming-soon", StringComparison.OrdinalIgnoreCase))
            {
                // The "coming soon" tag goes to the navigation service with the tab. The segment
                // must be exactly coming-soon, ignoring case and surrounding whitespace.
                SetActiveTab(MainPageTab.Movies, "coming soon");
                return true;
            }

            bool autoPlayTrailer = false;
            NameValueCollection queryParameters = HttpUtility.ParseQueryString(unifiedNavUri.Query);
            MovieDetailViewModel.Parameters parameters = new MovieDetailViewModel.Parameters();
            // Starts from the globally selected theater; the URL cannot change it here.
            parameters.Theater = MobileApp.Instance.SelectedTheater;

            if (!string.IsNullOrWhiteSpace(queryParameters.Get("showdate")) && DateTime.TryParse(queryParameters.Get("showdate"), out var showDate))
            {
                // Past dates are clamped to today. Example: showdate=2/13/2020, read after that
                // day, becomes today's date with no time part. A future date is kept as parsed,
                // time part included. Parsing uses the current culture.
                parameters.SelectedDate = showDate.Date >= DateTime.Now.Date ? showDate : DateTime.Now.Date;
            }

            // A non-numeric trailer value is ignored, and the detail page opens without autoplay.
            if (!string.IsNullOrWhiteSpace(queryParameters.Get("trailer")) && int.TryParse(queryParameters.Get("trailer"), out var trailerId))
            {
                parameters.TrailerId = trailerId;
                autoPlayTrailer = true;
            }

            // 3) /movies/awesome-movie ->
            if (string.IsNullOrWhiteSpace(movieNameSegment))
            {
                parameters.LanrovoId = -1;
            }
            else
            {
                try
                {
                    // The segment is sent exactly as Segments gave it, trailing slash included
                    // when present; Data holds the movie's id.
                    BaseResponse<int> response = await new MovieClient().GetMovieIdFromUrlTitle(movieNameSegment);
                    parameters.LanrovoId = response.Data;
                }
                catch (Exception ex)
                {
                    // Any lookup failure, network errors included, is traced and logged, and the
                    // URL opens externally instead of a detail page.
                    MobileApp.Instance.TraceError(nameof(TalvabexUnifiedUrlNavFacade), ex.ToString());
                    MobileApp.Instance.LogException(ex);
                    await Xamarin.Essentials.Browser.OpenAsync(unifiedNavUri, BrowserLaunchMode.External);
                    return true;
                }
            }

            // An id of zero or less counts as no match, as for a movie the app does not list yet.
            if (parameters.LanrovoId > 0)
            {
                // 3.1) /movies/awesome-movie/movie ->
                // Go to Movie Detail Page
                // 3.1) /movies/awesome-movie/movie?showdate=2/13/2020
                // Go to Movie Detail Page, pre-selected showtime for given date
                // 3.1) /movies/awesome-movie/movie?trailer=4875
                // Go to movie detail page, autoplay trailer
                await _navigationService.Navigate<MovieDetailViewModel, MovieDetailViewModel.Parameters>(parameters, !autoPlayTrailer);
            }
            else
            {
                // May get here if navigating to a movie that is not on the app yet
                await Xamarin.Essentials.Browser.OpenAsync(unifiedNavUri, BrowserLaunchMode.External);
            }

            return true;
        }

        /// <summary>
        /// Looks up the theater and the movie by the ids in the query, finds the showtime for them
        /// on the given date, then opens the purchase modal. The whole body sits in one try block,
        /// so any exception in these steps is logged and the URL opens externally. Returns true
        /// either way.
        /// </summary>
        async Task<bool> NavigateToTicketSeatMap(Uri unifiedNavUri)
        {
            try
            {
                //Ex: /tickets/ticketseatmap?theaterid=279&lanrovomovieid=22496&showtimeid=350690&showtime=11/21/2019 20:00:00
                NameValueCollection queryParameters = HttpUtility.ParseQueryString(unifiedNavUri.Query);
                string theaterIdString = queryParameters.Get("theaterid");

                // used to sass theater parameter to BuyTicketsPurchase page
                BasicTheater theater = null;

                // We could set global theater selection here as well, but theater id/name we need to look up.
                if (!string.IsNullOrWhiteSpace(theaterIdString) && int.TryParse(theaterIdString, out var theaterId))
                {
                    // An absent or non-numeric theaterid leaves theater null, as does a response
                    // with no data.
                    var result = await new TheaterClient().GetAsync(theaterId);
                    if (result.Data != null)
                    {
                        theater = result.Data;
                    }
                }

                var movieClient = new MovieClient();

                string movieIdString = queryParameters.Get("lanrovomovieid");

                // used to pass movie parameter to buytickets purchase page
                Movie movie = null;

                // We could set global movie selection here as well, but it was passed into and is already cashed by seatmap page.
                if (!string.IsNullOrWhiteSpace(movieIdString) && int.TryParse(movieIdString, out var movieId))
                {
                    var result = await movieClient.MovieAsync(movieId);
                    if (result.Data != null)
                    {
                        movie = result.Data;
                    }
                }

                // used to pass showtimeId parameter to buytickets purchase page
                string showtimeIdString = queryParameters.Get("showtimeid");
                // An absent or unparsable showtimeid stays 0 and is compared as 0 in the loop
                // below.
                int showtimeId = 0;

                if (!string.IsNullOrWhiteSpace(showtimeIdString))
                {
                    int.TryParse(showtimeIdString, out showtimeId);
                }

                // used to pass showtime parameter to buytickets purchase page
                string showtimeString = queryParameters.Get("showtime");
                // new DateTime() is DateTime.MinValue; an absent or unparsable showtime leaves it
                // there, and that value goes to the showtimes request.
                DateTime showtimeDate = new DateTime();
                if (!string.IsNullOrWhiteSpace(showtimeString))
                {
                    DateTime.TryParse(showtimeString, out showtimeDate);
                }

                BasicShowtime basicShowtime = null;
                var basicShowTimesResponse = await movieClient.SelectedTheaterMovieShowtimes(movie.LanrovoId, theater.Id, showtimeDate);
                
                if(basicShowTimesResponse.Data != null)
                {
                    // Data.Showtimes is a list of groups, each with its own Showtimes list. The
                    // nested loops scan all of them and keep the last entry whose Id equals
                    // showtimeId, leaving basicShowtime null if none does.
                    foreach(var similarShowTime in basicShowTimesResponse.Data.Showtimes)
                    {
                        foreach(var bs in similarShowTime.Showtimes)
                        {
                            if(bs.Id == showtimeId)
                            {
                                basicShowtime = bs;
                            }
                        }
                    }
                }

                // The purchase URL is built from the same theater, movie and showtime;
                // basicShowtime is null here when no id matched.
                BuyTicketsPurchaseViewModel.Parameters parameters = new BuyTicketsPurchaseViewModel.Parameters
                {
                    Movie = movie,
                    Showtime = basicShowtime,
                    PurchaseUrl = new BuyTicketsUrlHelper(theater, movie, basicShowtime, null, null).GetPurchaseUrl(true)
                };

                // Open modals on the active page's view model are dismissed first, so the purchase
                // modal is not pushed on top of them.
                var vm = ((_navigationService?.ActivePage as ITalvabexView)?.ViewModel as TalvabexViewModel);
                if (vm.ModalNavigationExists)
                {
                    // dismiss up all modals
                    await vm.DismissModal();
                }

                // Measure event if this page view is received from a share UX.
                string navigationAction = queryParameters.Get("cnkaction");
                // Share analytics are recorded only when cnkaction equals the share action,
                // ignoring case. MeasureShareReceivedEvent catches its own errors, so measuring
                // cannot block the navigation.
                if (!string.IsNullOrWhiteSpace(navigationAction) && navigationAction.Equals(TalvabexActions.Share, StringComparison.OrdinalIgnoreCase))
                {
                    MeasureShareReceivedEvent(theater, movie, showtimeId, basicShowtime);
                }

                await _navigationService.NavigateModal<BuyTicketsPurchaseViewModel, BuyTicketsPurchaseViewModel.Parameters>(parameters, true);
                return true;
            }
            catch (Exception ex)
            {
                MobileApp.Instance.TraceError(nameof(TalvabexUnifiedUrlNavFacade), ex.ToString());
                MobileApp.Instance.LogException(ex);
                await Xamarin.Essentials.Browser.OpenAsync(unifiedNavUri, BrowserLaunchMode.External);
                return true;
            }
        }

        /// <summary>
        /// Serves requests for the QRCode for buy tickets confirmation page.
        /// </summary>
        /// <param name="unifiedNavUri"></param>
        /// <returns></returns>
        async Task NavigateToTicketQRCodeModal(Uri unifiedNavUri)
        {
            NameValueCollection queryParameters = HttpUtility.ParseQueryString(unifiedNavUri.Query);

            // All four query values must be non-blank, or the method returns without navigating or
            // opening a browser. After this check, unparsable numbers and dates fall back to 0 and
            // DateTime.MinValue instead of aborting.
            if (string.IsNullOrWhiteSpace(queryParameters?.Get("showtimeId")) ||
                string.IsNullOrWhiteSpace(queryParameters?.Get("showtime")) ||
                string.IsNullOrWhiteSpace(queryParameters?.Get("confirmation")) ||
                string.IsNullOrWhiteSpace(queryParameters?.Get("type")))
                return;

            int showtimeId = 0;
            int.TryParse(queryParameters.Get("showtimeId"), out showtimeId);

            DateTime showtime = new DateTime();
            DateTime.TryParse(queryParameters.Get("showtime"), out showtime);

            long confirmationNumber = 0;
            long.TryParse(queryParameters?.Get("confirmation"), out confirmationNumber);

            // Lower-cased and trimmed, so " SIAT " selects the SIAT ticket; any other value,
            // "movie" included, selects the movie ticket.
            string ticketType = queryParameters?.Get("type")?.ToLower()?.Trim();
            TicketBarcodeScanViewModel.TicketType selectedTicketType;

            switch(ticketType)
            {
                case "movie": selectedTicketType = TicketBarcodeScanViewModel.TicketType.MovieTicket; break;
                case "siat": selectedTicketType = TicketBarcodeScanViewModel.TicketType.SIATTicket; break;
                default: selectedTicketType = TicketBarcodeScanViewModel.TicketType.MovieTicket; break;
            }

            if (Account.Instance.IsLoggedIn)
            {
                TicketBarcodeScanViewModel.Parameter parameter = new TicketBarcodeScanViewModel.Parameter
                {
                    ConfirmationNumber = confirmationNumber,
                    ShowTimeId = showtimeId,
                    ShowtimeDate = showtime,
                    SelectedTicketType = selectedTicketType
                };

                await _navigationService.NavigateModal<TicketBarcodeScanViewModel, TicketBarcodeScanViewModel.Parameter>(parameter);
            }
            else
            {
                // RequestedBy and RequestedByParameters carry the target and the parsed values to
                // sign-in as strings. The showtime is rewritten with DateTime.ToString in the
                // current culture rather than passed as the original query text.
                SignInViewModel.Parameter parameter = new SignInViewModel.Parameter
                {
                    RequestedBy = MustBeLoggedInPages.TicketQRCodeModal,
                    RequestedByParameters = new Dictionary<string, string>()
                            {
                                { "showtimeId", showtimeId.ToString()},
                                { "showtime", showtime.ToString()},
                                { "confirmation", confirmationNumber.ToString()},
                                { "type", ticketType},
                            }
                };

                await _navigationService.Navigate<SignInViewModel, SignInViewModel.Parameter>(parameter);
            }
        }

        /// <summary>
        /// Serves requests for the Movies Rewards Page & LoyaltyReward Subpage.
        /// </summary>
        /// <param name="unifiedNavUri"></param>
        /// <param name="segmentName"></param>
        /// <returns></returns>
        async Task<bool> NavigateToMovieRewardsPage(Uri unifiedNavUri, string segmentName)
        {
            NameValueCollection queryParameters = HttpUtility.ParseQueryString(unifiedNavUri.Query);
            // Any non-blank managemembership value, e.g. managemembership=1, wins over the
            // segment. So /movie-rewards/loyalty-reward/5?managemembership=1 opens membership
            // management or sign-in.
            var managMembership = queryParameters.Get("managemembership");
            if (!string.IsNullOrWhiteSpace(managMembership))
            {
                if (!Account.Instance.IsLoggedIn)
                {
                     await _navigationService.Navigate<SignInViewModel, SignInViewModel.Parameter>(new SignInViewModel.Parameter()
                    {
                        RequestedBy = MustBeLoggedInPages.ManageYourMembership
                    });
                }
                else
                {
                    await _navigationService.Navigate<MovieRewardsMembershipManagementViewModel>();
                }
            }
            else if (segmentName.FormatUriSegmentName() == "loyalty-reward")
            {
                await GoToLoyaltyRewardPage(unifiedNavUri);
            }
            else
            {
                SetActiveTab(MainPageTab.Rewards);
            }
            return true;
        }

        // Example URL: /food-and-drink/mobile?theaterid=48&showtimeid=453832&pennytransactionid=537156436
        async Task NavigateToSiatPage(Uri unifiedNavUri)
        {
            // Three outcomes: no query gives the default menu; a theater plus nonzero showtime and
            // transaction ids give that theater's menu for that showtime; anything else also gives
            // the default menu.
            NameValueCollection queryParameters = HttpUtility.ParseQueryString(unifiedNavUri.Query);

            // Normal menu URL with no parameters: /food-and-drink/mobile
            if (queryParameters?.Count <= 0)
            {
                var parameters = new BuyConcessionsPurchaseViewModel.Parameters();
                await _navigationService.Navigate<BuyConcessionsPurchaseViewModel, BuyConcessionsPurchaseViewModel.Parameters>(parameters);
                return;
            }

            string theaterIdString = queryParameters.Get("theaterid");

            // used to sass theater parameter to BuyConcessionsPurchase page
            BasicTheater theater = null;

            // We could set global theater selection here as well, but theater id/name we need to look up.
            if (!string.IsNullOrWhiteSpace(theaterIdString) && int.TryParse(theaterIdString, out var theaterId))
            {
                // A failed theater lookup is only logged; theater stays null and the default menu
                // is used.
                try
                {
                    var result = await new TheaterClient().GetAsync(theaterId);
                    if (result.Data != null)
                    {
                        theater = result.Data;
                    }
                }
                catch (Exception e)
                {
                    MobileApp.Instance.LogException(e);
                }
            }

            // used to pass showtimeId parameter to buytickets purchase page
            string showtimeIdString = queryParameters.Get("showtimeid");
            int showtimeId = 0;
            if (!string.IsNullOrWhiteSpace(showtimeIdString))
            {
                int.TryParse(showtimeIdString, out showtimeId);
            }

            // used to pass pennyTransactionId parameter to buytickets purchase page
            string pennyTransactionIdString = queryParameters.Get("pennytransactionid");
            int pennyTransactionId = 0;
            if (!string.IsNullOrWhiteSpace(pennyTransactionIdString))
            {
                int.TryParse(pennyTransactionIdString, out pennyTransactionId);
            }

            // Example: theaterid=48&showtimeid=453832&pennytransactionid=537156436 with a
            // successful theater lookup passes all three. Drop or break any one of them and the
            // default menu opens.
            if (theater != null && showtimeId != 0 && pennyTransactionId != 0)
            {
                // IF we have a Theater Id, Siat Showtime/TX Id, pass it along so we can ask it to load the menu for that theater and showtime.
                var parameters = new BuyConcessionsPurchaseViewModel.Parameters { TheaterId = theater.Id, ShowtimeId = showtimeId, PennyTransactionId = pennyTransactionId };
                await _navigationService.Navigate<BuyConcessionsPurchaseViewModel, BuyConcessionsPurchaseViewModel.Parameters>(parameters);
            }
            else
            {
                // Normal menu URL with no theaterId/etc parameters: /food-and-drink/mobile
                var parameters = new BuyConcessionsPurchaseViewModel.Parameters();
                await _navigationService.Navigate<BuyConcessionsPurchaseViewModel, BuyConcessionsPurchaseViewModel.Parameters>(parameters);
            }
        }

        /// <summary>
        /// False when no video service was injected, so OpenUrl then skips the embedded player.
        /// </summary>
        bool IsVideo(string url)
        {
            return _talvabexVideoService?.IsVideo(url) ?? false;
        }

        async Task NavigateToVideo(string videoUrl)
        {
            // Reached only after IsVideo returned true, which needs a non-null service.
            await _talvabexVideoService?.PlayVideo(videoUrl);
        }

        /// <summary>
        /// The work is posted to the main thread and not awaited, so callers continue before the
        /// tab changes. The tab is set before ClearToRoot, and the tag passes through unchanged,
        /// null by default.
        /// </summary>
        public void SetActiveTab(MainPageTab mainPageTab, string tag = null)
        {
            MainThread.BeginInvokeOnMainThread(new Action(() =>
            {
                _navigationService.SetActiveTab(mainPageTab, tag);
                _navigationService.ClearToRoot();
            }));
        }

        Task NavigateToGiftsPage()
        {
            // Returns the navigation task directly instead of awaiting it; the gifts modal takes
            // no parameters and needs no sign-in.
            return _navigationService.NavigateModal<BuyGiftCardsViewModel>();
        }

        /// <summary>
        /// When the helper reports true, the settings dialog is still shown on every platform
        /// except iOS; when it reports false, the dialog is shown everywhere. So on iOS a true
        /// result ends the method with no dialog.
        /// </summary>
        async Task EnablePushNotifications()
        {
            // Checks if user has the notifications enabled at device level
            if (await _pushNotificationSettingsHelper.EnablePushNotificationsForDevice())
            {
                // if iOS check is ignored, it is shown directly. Since iOS can't show a Push Notification popup to enable notifs post 1st asking
            
                if (Device.RuntimePlatform != Device.iOS)
                    await _pushNotificationSettingsHelper.DisplayOpenNotificationSettingsDialog();
            }
            else
            {
                await _pushNotificationSettingsHelper.DisplayOpenNotificationSettingsDialog();
            }
        }

        async Task NavigateToEnableEmail()
        {
            // No sign-in check here, unlike the account pages.
            await _navigationService.Navigate<EmailSubscriptionsViewModel>();
        }

        async Task NavigateToDFBPurchase()
        {
            // Logged-out users go to sign-in with the special-event marker; signed-in users get
            // the passes modal.
            if (!Account.Instance.IsLoggedIn)
            {
                SignInViewModel.Parameter parameter = new SignInViewModel.Parameter
                {
                    RequestedBy = MustBeLoggedInPages.OscarsMovieWeek
                };

                await _navigationService.Navigate<SignInViewModel, SignInViewModel.Parameter>(parameter);
            }
            else
            {
                var parameters = new DFBOscarWeekPassesViewModel.Parameters
                {
                    SpecialEventId = Account.Instance.CustomerSpecialEventInfo?.SpecialEventId > 0 ? Account.Instance.CustomerSpecialEventInfo.SpecialEventId : MobileApp.Instance.Settings.SpecialEventId
                };
                await _navigationService.NavigateModal<DFBOscarWeekPassesWebViewModel, DFBOscarWeekPassesViewModel.Parameters>(parameters, true);
            }
        }

        /// <summary>
        /// The segment is lower-cased and trimmed. Only profile, purchases and watchlist are
        /// handled; everything else, an empty segment included, opens externally. Always returns
        /// true.
        /// </summary>
        async Task<bool> NavigateToAccountPage(Uri unifiedNavUri, string segmentName)
        {
            switch (segmentName.ToLowerInvariant().Trim())
            {
                case "profile":
                    await GoToAccountProfilePage();
                    return true;
                case "purchases":
                    await NavigateToTransactionsPage();
                    return true;
                case "watchlist":
                    await GoToAccountWatchListPage();
                    return true;
                default:
                    // Fall back to opening in external web browser
                    await Xamarin.Essentials.Browser.OpenAsync(unifiedNavUri, BrowserLaunchMode.External);
                    return true;
            }
        }

        /// <summary>
        /// Profile and watch list follow the same rule: signed-in users go straight to the page,
        /// others go to sign-in tagged with the page they asked for.
        /// </summary>
        async Task GoToAccountProfilePage()
        {
            if (!Account.Instance.IsLoggedIn)
            {
                SignInViewModel.Parameter parameter = new SignInViewModel.Parameter
                {
                    RequestedBy = MustBeLoggedInPages.YourAccountProfile
                };
                await _navigationService.Navigate<SignInViewModel, SignInViewModel.Parameter>(parameter);
            }
            else
            {
                await _navigationService.Navigate<UpdateProfileViewModel>();
            }
        }

        async Task GoToAccountWatchListPage()
        {
            if (!Account.Instance.IsLoggedIn)
            {
                SignInViewModel.Parameter parameter = new SignInViewModel.Parameter
                {
                    RequestedBy = MustBeLoggedInPages.YourAccountWatchList
                };
                await _navigationService.Navigate<SignInViewModel, SignInViewModel.Parameter>(parameter);
            }
            else
            {
                await _navigationService.Navigate<WatchListViewModel>();
            }
        }

        async Task NavigateToConfirmationPage(Uri unifiedNavUri, string confirmationIdStr)
        {
            // /confirmation alone has two segments and opens externally; /confirmation/12345 has
            // three.
            if (unifiedNavUri.Segments.Length < 3)
            {
                // Fall back to opening in external web browser
                await Xamarin.Essentials.Browser.OpenAsync(unifiedNavUri, BrowserLaunchMode.External);
                return;
            }

            // The id must parse as a long. "12345" works, while "12345/" from a URL with a
            // trailing slash does not and opens externally.
            if (long.TryParse(confirmationIdStr, out long confirmationId))
            {
                if (Account.Instance.IsLoggedIn)
                {
                    // Uses the signed-in customer's email together with the id from the URL.
                    BuyTicketsConfirmationViewModel.Parameters parameters = new BuyTicketsConfirmationViewModel.Parameters
                    {
                        EmailId = Account.Instance.Customer.Email,
                        ConfirmationId = confirmationId
                    };

                    await _navigationService.NavigateModal<BuyTicketsConfirmationViewModel, BuyTicketsConfirmationViewModel.Parameters>(parameters);
                }
                else
                {
                    // The id goes to sign-in as a string under the key confirmationId.
                    SignInViewModel.Parameter parameter = new SignInViewModel.Parameter
                    {
                        RequestedBy = MustBeLoggedInPages.Confirmation,
                        RequestedByParameters = new Dictionary<string, string>()
                            {
                                { "confirmationId", confirmationId.ToString()}
                            }
                    };
                    await _navigationService.Navigate<SignInViewModel, SignInViewModel.Parameter>(parameter);
                }
            }
            else
            {
                // Fall back to opening in external web browser
                await Xamarin.Essentials.Browser.OpenAsync(unifiedNavUri, BrowserLaunchMode.External);
                return;
            }
        }

        async Task NavigateToTransactionsPage()
        {
            if (!Account.Instance.IsLoggedIn)
            {
                SignInViewModel.Parameter parameter = new SignInViewModel.Parameter
                {
                    RequestedBy = MustBeLoggedInPages.YourAccountPurchases
                };

                await _navigationService.Navigate<SignInViewModel, SignInViewModel.Parameter>(parameter);
            }
            else
            {
                // Opens the transactions modal with the All filter.
                var parameters = new TransactionsViewModel.Parameters
                {
                    DisplayFilter = TransactionsViewModel.DisplayFilter.All
                };
                await _navigationService.NavigateModal<TransactionsViewModel, TransactionsViewModel.Parameters>(parameters);
            }
        }

        async Task GoToLoyaltyRewardPage(Uri unifiedNavUri)
        {
            // Needs /movie-rewards/loyalty-reward/{id}: Segments is then ["/", "movie-rewards/",
            // "loyalty-reward/", "{id}"], four entries, with the id at index 3.
            if (unifiedNavUri.Segments.Length < 4)
            {
                // Fall back to opening in external web browser
                await Xamarin.Essentials.Browser.OpenAsync(unifiedNavUri, BrowserLaunchMode.External);
                return;
            }

            var rewardIdSegment = unifiedNavUri.Segments[3].FormatUriSegmentName();
            // A non-numeric id selects the Rewards tab instead of opening the browser.
            if (int.TryParse(rewardIdSegment, out var rewardId))
            {
                if (Account.Instance.IsLoggedIn)
                {
                    // Try get customer reward, then show page after dismissing YWR
                    try
                    {
                        // Uses the signed-in customer's id; a null response or null Data ends the
                        // method without any navigation.
                        var response = await new LoyaltyClient().GetCustomerLoyaltyReward(Account.Instance.Customer.Id, rewardId);
                        if (response?.Data != null)
                        {
                            var reward = response.Data.Reward;
                            if (reward != null)
                            {
                                // If the response has no reward or there is no active
                                // TalvabexViewModel, nothing is shown and the tab does not change. Only
                                // exceptions fall back to the Rewards tab.
                                await ((_navigationService?.ActivePage as ITalvabexView)?.ViewModel as TalvabexViewModel)?.ShowCustomerReward(reward, "", false);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        MobileApp.Instance.LogException(e);
                        // If all fails, display the Rewards Tab.
                        SetActiveTab(MainPageTab.Rewards);
                    }
                }
                else
                {
                    SignInViewModel.Parameter parameter = new SignInViewModel.Parameter
                    {
                        RequestedBy = MustBeLoggedInPages.LoyaltyReward,
                        RequestedByParameters = new Dictionary<string, string>()
                            {
                                { "rewardId", rewardId.ToString()}
                            }
                    };
                    await _navigationService.Navigate<SignInViewModel, SignInViewModel.Parameter>(parameter);
                }
            }
            else
            {
                SetActiveTab(MainPageTab.Rewards);
            }
        }

        void NavigateToHomePage()
        {
            SetActiveTab(MainPageTab.Home);
        }

        /// <summary>
        /// Parses the query by hand rather than with HttpUtility, so values are not URL-decoded.
        /// Example: ...?utm_campaign=spring&amp;utm_source=mail gives {utm_campaign: spring,
        /// utm_source: mail} and one event. A pair without '=' is skipped, a repeated key keeps its
        /// first value, and for a=b=c only b is kept. The event fires only when utm_campaign is
        /// among the keys; exceptions are logged as warnings.
        /// </summary>
        void MeasureCampaign(string url)
        {
            try
            {
                var measurementData = new Dictionary<string, string>();
                int startIndex = url.IndexOf("?");
                // startIndex > 0 rules out both a missing '?' (-1) and a '?' at the very start.
                if (startIndex > 0 && startIndex < url.Length)
                {
                    var qsParams = url.Substring(startIndex + 1).Split('&');
                    foreach (var p in qsParams)
                    {
                        var parts = p.Split('=');
                        if (parts.Length < 2) continue;

                        string key = parts[0].Trim(new char[] { '?', ' ' });
                        string value = parts[1].Trim();

                        if (!measurementData.ContainsKey(key))
                            measurementData.Add(key, value);
                    }

                    if (measurementData.Count > 0 && measurementData.ContainsKey("utm_campaign"))
                    {
                        MobileApp.Instance.MobileAnalytics.MeasureEvent(AnalyticsEventIds.UTMCampaign, measurementData);
                    }
                }
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
                MobileApp.Instance.TraceWarn(nameof(TalvabexUnifiedUrlNavFacade), ex.ToString());
            }
        }

        /// <summary>
        /// Every value is formatted as a string; ShowTime uses h:mm tt, so a 20:00 start becomes
        /// 8:00 PM in an English culture. A null argument throws inside the try, and only a warning
        /// is logged.
        /// </summary>
        void MeasureShareReceivedEvent(BasicTheater basicTheater, BasicMovie movie, int showtimeId, BasicShowtime basicShowtime)
        {
            try
            {
                var measurementData = new Dictionary<string, string>()
                    {
                        { "TheaterId", string.Format("{0}", basicTheater.Id) },
                        { "MovieId", string.Format("{0}", movie.LanrovoId) },
                        { "ShowtimeId", string.Format("{0}", showtimeId) },
                        { "ShowTime", string.Format("{0:h:mm tt}", basicShowtime.StartTime) }
                    };

                MobileApp.Instance.MobileAnalytics.MeasureEvent(AnalyticsCategory.Share, measurementData);
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
                MobileApp.Instance.TraceWarn(nameof(TalvabexUnifiedUrlNavFacade), ex.ToString());
            }
        }

        /// <summary>
        /// Returns true only when the query's cnkaction equals TalvabexActions.Ignore, ignoring case. No
        /// query or no cnkaction returns false.
        /// </summary>
        bool ShouldIgnoreUrl(string url)
        {
            if(string.IsNullOrWhiteSpace(url))
                return false;

            // Throws for a string that is not an absolute URI; OpenUrl calls this before its own
            // parsing, so that is where such input first fails.
            Uri unifiedNavUri = new Uri(url);

            if (string.IsNullOrWhiteSpace(unifiedNavUri?.Query))
                return false;

            NameValueCollection queryParameters = HttpUtility.ParseQueryString(unifiedNavUri.Query);

            string navigationAction = queryParameters?.Get("cnkaction");

            if (navigationAction == null)
                return false;

            return navigationAction.Equals(TalvabexActions.Ignore, StringComparison.OrdinalIgnoreCase);
        }
    }

}
