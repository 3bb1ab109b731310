/*
 * Loads the food-and-drink purchase web page in the inherited web view and leaves it once the
 * purchase is done or abandoned. Prepare copies the theater, showtime and transaction ids and
 * builds PurchaseUrl, so it must run before the web view reads WebViewUrl. The URL always carries
 * platform and theme, adds the showtime context only when both ids were supplied, and adds
 * customer id and token for a signed-in user who has one. ShowConfirmationHandler reads the
 * confirmation redirect, opens the confirmation screen and then closes this page;
 * BrowseMoviesHandler switches to the Movies tab and closes it.
 */
using System;
using System.Windows.Input;
using Autofac;
using Lanrovo.Mobile.Forms.Models;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.Views;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Shiny.Locations;
using Rg.Plugins.Popup.Pages;
using System.Threading.Tasks;
using Lanrovo.Framework.Enums.Mobile;
using Autofac.Core;
using System.Collections.Generic;
using Newtonsoft.Json;
using Xamarin.Forms;
using Plugin.Calendars.Abstractions;
using Lanrovo.Mobile.Forms.Extensions;
using Rg.Plugins.Popup.Contracts;
using CommunityToolkit.Mvvm.Messaging;
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class BuyConcessionsPurchaseViewModel : TalvabexWebViewModel<BuyConcessionsPurchaseViewModel.Parameters>
    {
        private const string CONCESSIONS_URL = "food-and-drink/mobile";

        public string PurchaseUrl { get; protected set; }

        /// <summary>
        /// The setter also raises WebViewHttpHeaders, so bindings on the headers are re-read
        /// whenever the URL is replaced.
        /// </summary>
        public override string WebViewUrl
        {
            get
            {
                return PurchaseUrl;
            }

            set
            {
                PurchaseUrl = value;
                RaisePropertyChanged(nameof(WebViewUrl));
                RaisePropertyChanged(nameof(WebViewHttpHeaders));
            }
        }

        /// <summary>
        /// -1 marks an id that was never supplied; GetCommonWebConcessionsUrl checks theater and
        /// showtime against it to choose the URL shape.
        /// </summary>
        private int _theaterId = -1;

        private int _showtimeId = -1;
        /// <summary>
        /// The transaction id is sent only in the URL that has a theater and a showtime, and is
        /// sent as -1 if Prepare did not set it.
        /// </summary>
        private int _pennyTransactionId = -1;

        public BuyConcessionsPurchaseViewModel(ILifetimeScope scope) : base(scope)
        {
            ShowConfirmation = SetupAsyncCommand<string>(ShowConfirmationHandler, true);

            BrowseMoviesCommand = SetupAsyncCommand(BrowseMoviesHandler, true);

            AutoTrackTealiumPageView = true;
        }

        /// <summary>
        /// A null parameter keeps the -1 defaults, which yields the generic URL without showtime
        /// context. PurchaseUrl is set directly, so no property change is raised here.
        /// </summary>
        public override void Prepare(Parameters parameter)
        {
            if (parameter != null)
            {
                _theaterId = parameter.TheaterId;
                _showtimeId = parameter.ShowtimeId;
                _pennyTransactionId = parameter.PennyTransactionId;
            }

            PurchaseUrl = GetPurchaseUrl();
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            Analytics.MeasureScreen(AnalyticsScreenNames.BuySIATCheckout);
        }

        public ICommand ShowConfirmation { get; protected set; }

        /// <summary>
        /// The redirect URL must carry "email" and "cnum" query values; long.Parse throws on a
        /// non-numeric cnum, and then neither the navigation nor the Close runs. The confirmation
        /// screen is opened before this page is closed.
        /// </summary>
        public async Task ShowConfirmationHandler(string confirmationRedirectUrl)
        {
            var urlQueryParams = GetUrlQueryParams(confirmationRedirectUrl);

            await Navigate<BuyConcessionsConfirmationViewModel, BuyConcessionsConfirmationViewModel.Parameters>(new BuyConcessionsConfirmationViewModel.Parameters() 
            {  
                EmailId = urlQueryParams["email"], 
                ConfirmationId = long.Parse(urlQueryParams["cnum"]), 
                PurchaseCompletion = true 
            }, true);
            await Close();
        }

        public ICommand BrowseMoviesCommand { get; protected set; }

        public async Task BrowseMoviesHandler()
        {
            SetActiveTab(MainPageTab.Movies);
            await Close();
        }

        /// <summary>
        /// Sends the signed-in customer id, or "Guest", with the theater and showtime ids; ids that
        /// were never supplied are reported as -1.
        /// </summary>
        public void TrackAnalytics(String action)
        {
            Dictionary<String, String> attributes = new Dictionary<String, String>();

            if (Account.Instance.IsLoggedIn)
            {
                attributes.Add("CustomerId", Account.Instance.Customer.Id.ToString());
            }
            else
            {
                attributes.Add("CustomerId", "Guest");
            }

            attributes.Add("TheaterId", _theaterId.ToString() ?? "None");
            attributes.Add("ShowtimeId", _showtimeId.ToString() ?? "None");

            Analytics.MeasureEvent(AnalyticsCategory.PurchaseSIAT, attributes);
        }

        public string GetPurchaseUrl()
        {
            if (!Account.Instance.IsLoggedIn)
                return GetCommonWebConcessionsUrl(MobileApp.Instance.Platform);

            return GetWebConcessionsUrlForLoggedInUser(Account.Instance.Customer.Id, MobileApp.Instance.Platform);
        }
        /// <summary>
        /// With customer 42 and a token, the result is the common URL followed by
        /// "&amp;CustomerId=42&amp;Token=" and the escaped token. This relies on the common URL
        /// already having a "?" query, which both of its shapes do. A customer id of 0 or less, or
        /// an empty token, leaves the guest URL.
        /// </summary>
        private string GetWebConcessionsUrlForLoggedInUser(int customerId, Platform platform)
        {
            var userService = new CustomerClient();

            var url = GetCommonWebConcessionsUrl(platform);

            if (customerId > 0)
            {
                if (!string.IsNullOrEmpty(AuthenticatedServiceClient.Token?.Token))
                    url += $"&CustomerId={customerId}&Token={AuthenticatedServiceClient.Token.Token.EscapeData()}";
            }

            return url;
        }

        /// <summary>
        /// Example: theater 5, showtime 9 and the light theme give
        /// ".../food-and-drink/mobile?TheaterId=5&amp;ShowtimeId=9&amp;PennyTransactionId=-1&amp;PlatformId=..&amp;Theme=1".
        /// Theme is 1 only for the light theme; any other theme, or a null App.Current, gives 2.
        /// </summary>
        private string GetCommonWebConcessionsUrl(Platform platform)
        {
            var userService = new CustomerClient();
            var url = string.Empty;

            if (_theaterId != -1 && _showtimeId != -1)
                url = $"{GetAddress()}/{CONCESSIONS_URL}?TheaterId={_theaterId}&ShowtimeId={_showtimeId}&PennyTransactionId={_pennyTransactionId}&PlatformId={(int)platform}&Theme={(App.Current?.SelectedTheme == AppTheme.Light ? 1 : 2)}";
            else
                url = $"{GetAddress()}/{CONCESSIONS_URL}?PlatformId={(int)platform}&Theme={(App.Current?.SelectedTheme == AppTheme.Light ? 1 : 2)}";

            return url;
        }

        /// <summary>
        /// Passed to Prepare by the caller; any id left at 0 is sent as 0, because only -1 is
        /// treated as absent.
        /// </summary>
        public class Parameters
        {
            public int TheaterId { get; set; }
            public int ShowtimeId { get; set; }
            public int PennyTransactionId { get; set; }
        }
    }
}
