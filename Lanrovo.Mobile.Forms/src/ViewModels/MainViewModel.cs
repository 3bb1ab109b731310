/*
 * Root view model of the main page. In online mode only, Initialize marks the first launch as
 * done, notifies the rating manager, triggers Facebook app activation, and initializes the
 * AccountDashboardViewModel resolved from the scope. ProcessPendingNavigation consumes a
 * navigation request held in static fields. Three known view model names get typed navigation with
 * their parameters, and any other name goes to string navigation. The request is always cleared
 * afterward. Two tracking methods report theme and offline actions to analytics and ignore any
 * failure.
 */
using Autofac;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.Services.Facebook;
using Lanrovo.Mobile.Forms.Services.Teal;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class MainViewModel : TalvabexViewModel
    {
        /// <summary>
        /// These three static fields describe a single request shared by all instances. It is acted
        /// on only when the flag is true and the URL is not blank.
        /// </summary>
        public static bool HasPendingNavigation = false;
        public static string PendingNavigationUrl = string.Empty;
        public static Dictionary<string, object> PendingNavigationParameters = new Dictionary<string, object>();

        IRatingMgr _ratingMgr;
        IFacebook _facebook;

        /// <summary>
        /// Either dependency may be null. The calls in Initialize use ?. and skip a missing one.
        /// </summary>
        public MainViewModel(ILifetimeScope scope, IRatingMgr ratingMgr, IFacebook facebook) : base(scope)
        {
            _ratingMgr = ratingMgr;
            _facebook = facebook;
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            if (MobileApp.Instance.Mode == MobileAppMode.Online)
            {
                Settings.FirstLaunch = false;

                _ratingMgr?.AppLaunched();

                _facebook?.ActivateAppAsync();

                await Scope.Resolve<AccountDashboardViewModel>().Initialize();
            }
        }

        public async Task ProcessPendingNavigation()
        {
            if (HasPendingNavigation && !string.IsNullOrWhiteSpace(PendingNavigationUrl))
            {
                try
                {
                    MobileApp.Instance.TraceDebug($"{GetType().Name}", $"Processing Pending Navigation {PendingNavigationUrl}");

                    switch (PendingNavigationUrl)
                    {
                        case "NotificationsViewModel":
                            await Navigate<NotificationsViewModel>();
                            break;

                        case "SignInViewModel":
                            // Requires a "SignInDescription" entry holding a string. A missing key
                            // throws KeyNotFoundException, which propagates after the finally
                            // block clears the request.
                            var desc = PendingNavigationParameters["SignInDescription"];
                            var parameter = new SignInViewModel.Parameter() { SignInDescription = (string)desc };
                            await Navigate<SignInViewModel, SignInViewModel.Parameter>(parameter);
                            break;

                        case "MovieDetailViewModel":
                            // Requires a "Parameters" entry of type
                            // MovieDetailViewModel.Parameters. Any other type throws
                            // InvalidCastException.
                            var param = (MovieDetailViewModel.Parameters)PendingNavigationParameters["Parameters"];
                            await Navigate<MovieDetailViewModel, MovieDetailViewModel.Parameters>(param);
                            break;

                        default:
                            // Any other value is used as a route name for string-based navigation.
                            await Navigate(PendingNavigationUrl);
                            break;
                    }
                }
                finally
                {
                    // Cleared in finally, so a request whose navigation throws is not tried again
                    // on the next call.
                    HasPendingNavigation = false;
                    PendingNavigationUrl = string.Empty;
                    PendingNavigationParameters.Clear();
                }
            }
        }

        public void TrackThemeAction()
        {
            // Any exception, including a null theme caption reaching ToLower, is swallowed, so
            // tracking never disrupts the caller.
            try
            {
                var data = new Dictionary<string, string>();
                data.Add(AnalyticsActions.ThemeLoaded, App.Current.SelectedThemeCaption);
                Analytics.MeasureEvent(AnalyticsCategory.Theme, data);

                var teal = new Dictionary<string, object>();
                // The analytics event gets the caption as shown, while Tealium gets it lowercased
                // under "theme_loaded".
                teal.SafeAdd("theme_loaded", App.Current.SelectedThemeCaption.ToLower());
                TealiumService.TrackEvent("theme", teal);
            }
            catch { }
        }

        public void TrackOfflineAction(string action)
        {
            try
            {
                var data = new Dictionary<string, string>();
                // The action string serves as both key and value of the single event entry.
                data.Add(action, action);
                Analytics.MeasureEvent(AnalyticsCategory.OfflineMode, data);
            }
            catch { }
        }
    }
}
