/*
 * Shows the movie rewards info page in a web view. Initialize builds the page URL from the service
 * address, the theme query parameters, the customer data when the account is logged in, and the
 * selected theater, inside a performance trace. The sign-up and register commands close this
 * screen before navigating, and show an offline alert instead when the app is not online.
 * IsMovieClubSignupUrl lets the caller recognize a sign-up link by its ending.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using CommunityToolkit.Mvvm.ComponentModel;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public partial class MovieRewardsInfoViewModel : SubscriptionsBaseViewModel, ITalvabexTabViewModel
    {
        /// <summary>
        /// The toolkit source generator turns this field into a WebViewUrl property that raises
        /// change notification when it is assigned.
        /// </summary>
        [ObservableProperty]
        private string _webViewUrl;
        
        #region Constructor

        public MovieRewardsInfoViewModel(ILifetimeScope scope) : base(scope)
        {
            Title = "Movie Rewards Info";

            base.AutoTrackTealiumPageView = true;
        }
        
        #endregion

        #region Override Methods

        public override async Task Initialize()
        {
            await base.Initialize();
            // The trace covers only the URL building that follows base initialization.
            var trace = Performance.StartTrace(FirebasePerformanceCustomTrace.LoadTimeMovieRewardsInfo);
            WebViewUrl = GetMovieRewardsInfoUrlWithCustomerQueryStringParms();
            IsInitialized = true;
            Performance.StopTrace(trace);
        }

        /// <summary>
        /// Recomputed on each read and already ends with a query separator, so the helpers append
        /// parameters to it.
        /// </summary>
        private string BaseMovieRewardsInfoUrl => ServiceAddress + "/movie-rewards-info/mobile?" + GetThemeQueryParamString();

        public bool IsMovieClubSignupUrl(string url)
        {
            // A suffix match that ignores case, so ".../subscriptions/mobile?mode=signup&scancc=1"
            // matches, while the same parameters in another order or with one more parameter do
            // not.
            return url.EndsWith("/subscriptions/mobile?mode=SignUp&scancc=1", StringComparison.CurrentCultureIgnoreCase);
        }
        
        public string GetMovieRewardsInfoUrlWithCustomerQueryStringParms()
        {
            var url = BaseMovieRewardsInfoUrl;

            bool isFirstParam = true;
            // Customer data is added only for a logged-in account; the selected-theater parameter
            // is appended in both cases.
            if (Account.Instance.IsLoggedIn)
            {
                url += GetCustomerDataQueryStringParms(Account.Instance.Customer.Id, isFirstParam);
            }

            url += GetSelectedTheaterQueryStringParm(isFirstParam);

            return url;
        }

        #endregion
        
        #region Commands
        
        public ICommand ShowMovieClubSignupCommand => SetupAsyncCommand(ShowMovieClubSignupHandler);
        
        protected async Task ShowMovieClubSignupHandler()
        {
            // Closing comes before navigation, so the sign-up screen replaces this one instead of
            // stacking on top of it.
            if(MobileApp.Instance.Mode == MobileAppMode.Online) {
                await Close();
                await Navigate<SubscriptionsSignupViewModel>(true);
            } else {
                ShowAlert("Offline", "You must be online to sign up.", "OK");
            }
        }

        public ICommand ShowRegisterCommand => SetupAsyncCommand(ShowRegisterCommandHandler);
        
        protected async Task ShowRegisterCommandHandler()
        {
            if(MobileApp.Instance.Mode == MobileAppMode.Online) {
                await Close();
                // The register screen is told that movie rewards requested it.
                await Navigate<RegisterViewModel, RegisterViewModel.Parameters>(
                    new RegisterViewModel.Parameters() { RequestedBy = MustBeLoggedInPages.MovieRewards }, true);
            } else {
                ShowAlert("Offline", "You must be online to sign up.", "OK");
            }
        }
        
        #endregion

        public void TrackAnalytics()
        {
            try
            {
                // Any exception from either tracking call is swallowed, so analytics failures
                // never reach the caller.
                Analytics.MeasureScreen(AnalyticsScreenNames.MovieRewardsInfo);
                TrackNavigationClick(AnalyticsScreenNames.MovieRewardsInfo, null, null);
            }
            catch (Exception)
            {
            }
        }

        public void GoToTag(string tag)
        {
            
        }
    }
}
