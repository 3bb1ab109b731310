/*
 * Runs the app's launch sequence and ends by choosing the first main page. Initialize caches
 * screen brightness and calls DoStartup. DoStartup clears secure storage on first launch, points
 * the HTTP client at the environment's base URL, refreshes remote settings when online, checks the
 * app version, configures analytics and gives the rating manager the last and current versions.
 * The tracking-transparency check then leads, directly or through its completion callback, to
 * silent sign-in, the agreement check and flash cards, and flash cards choose the main page. An
 * unsupported version shows the new-version page; any other failure, including having no network,
 * is logged and the main page opens.
 */
using Autofac;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Mobile.Forms.Services;
using System.Collections.Generic;
using System.Linq;
using Lanrovo.Mobile.Forms.Extensions;
using Shiny.Locations;
using Shiny.Jobs;
using Shiny;
using MonkeyCache.FileStore;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.PlatformConfiguration;
using Lanrovo.Mobile.Forms.Services.Teal;
using Newtonsoft.Json;
using Xamarin.Forms;
using Color = Xamarin.Forms.Color;
using Lanrovo.Mobile.Forms.Utilities;
using Lanrovo.Mobile.Forms.Constants;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class StartupViewModel : TalvabexViewModel<StartupViewModel.Parameter>
    {
        /// <summary>
        /// Set from the parameter. When true, a successful startup is recorded as a reconnection.
        /// </summary>
        bool _restarting;
        // flash cards
        private Version _lastAppLaunchedVersion;
        /// <summary>
        /// Set in DoStartup together with _lastAppLaunchedVersion, from the rating manager.
        /// IsAppUpgrade and GenerateFlashCards read both, so flash cards can only be built after
        /// that step.
        /// </summary>
        private Version _currentAppVersion;
        private IRatingMgr _ratingMgr;
        private IDataPrivacyMgr _dataPrivacyMgr;
        #region Constructor
        public StartupViewModel(ILifetimeScope scope, IRatingMgr ratingMgr, IDataPrivacyMgr dataPrivacyMgr) : base(scope)
        {
            this._ratingMgr = ratingMgr;
            this._dataPrivacyMgr = dataPrivacyMgr;
        }

        public override void Prepare(Parameter parameter)
        {
            // The parameter is read without a null check, so one must always be passed.
            _restarting = parameter.Restarting;
        }

        public override async Task Initialize()
        {
            // Brightness is cached before base initialization and before the rest of startup. The
            // null-conditional call allows for a resolution that returns null.
            IDeviceBrightnessService deviceBrightnessService = this.Scope.Resolve<IDeviceBrightnessService>();
            deviceBrightnessService?.CacheBrightness();

            await base.Initialize();

            await this.DoStartup();
        }
        #endregion

        #region helper
        public async Task DoStartup()
        {
            try
            {
                // Reset Secure Storage
                if (Settings.FirstLaunch)
                {
                    // Removes every secure-storage entry, but only on the first launch.
                    SecureStorage.RemoveAll();
                }

                // Set Service URL
                HttpServiceClient.GlobalServiceAddress = MobileApp.Instance.AppEnvironment.BaseServiceUrl;

                // Offline Support
                if (Connectivity.NetworkAccess == NetworkAccess.None || Connectivity.NetworkAccess == NetworkAccess.Local)
                {
                    // With no network, or local-only access, the app is marked offline, the event
                    // is logged and tracked, and an exception is thrown. The generic catch below
                    // logs it again and opens the main page, so the rest of startup is skipped.
                    MobileApp.Instance.Mode = MobileAppMode.Offline;
                    Exception offlineEx = new Exception("Internet Error - No Internet Detected");
                    offlineEx.Source = "StartupViewModel.DoStartup()";
                    MobileApp.Instance.LogException(offlineEx);
                    TrackOfflineAction(AnalyticsActions.NoInternet);
                    await Task.Delay(10);
                    throw offlineEx;
                }
                else
                {
                    // Remote Config
                    try
                    {
                        // The mode is set to online before the refresh. A refresh failure is
                        // logged and switches the app to offline, but unlike a missing network,
                        // startup goes on.
                        MobileApp.Instance.Mode = MobileAppMode.Online;
                        await MobileApp.Instance.RefreshSettings();
                    }
                    catch (Exception ex)
                    {
                        MobileApp.Instance.LogException(ex);
                        MobileApp.Instance.Mode = MobileAppMode.Offline;
                    }
                }

                // Ensure that we have a compatible version of the app
                MobileApp.Instance.VerifyAppVersion();

                //Tealium Config
                TealiumConfiguration.Init();

                // flash cards use
                this._ratingMgr.Init(MobileApp.Instance.AppInfo.AppVersion, MobileApp.Instance.LatestAppVersion);
                // A missing last-launch version becomes 0.0.0, so on a first run any current
                // version counts as newer.
                _lastAppLaunchedVersion = new Version(this._ratingMgr.LastLaunchAppVersion ?? "0.0.0");
                _currentAppVersion = new Version(this._ratingMgr.AppVersion);

                // Check for App Tracking Transparency criteria
                if (!await this.IsAppTrackingTransparencyRequired(this._dataPrivacyMgr, false, AppTrackingTransparencyCompletionHandler))
                {
                    // When no prompt is needed, the chain runs now; otherwise the handler is given
                    // to the check as its completion callback.
                    await AppTrackingTransparencyCompletionHandler();
                }

                // must only create the datalayer once during startup otherwise the singletone will have a new instance
                // and we want to retain the singletone instance throughout to retain the custom data
                if(!TealiumService.TealiumDataLayerInitialized)
                {
                    TealiumService.InitializeDataLayer();
                }
                
                // Device registration starts here without being awaited, and its own catch logs
                // any failure it meets.
                RegisterMobileDevice();

                await ManageBackgroundJobs();

                // Reached only after every step above has completed without an exception.
                Housekeeping.Enabled = true;

                if (this._restarting)
                {
                    // Reported only when this launch is a restart.
                    TrackOfflineAction(AnalyticsActions.Reconnected);
                }
            }
            catch (AppVersionNotSupportedException)
            {
                // A failed version check replaces the main page with the new-version screen.
                await this.SetMainPage<NewVersionViewModel>(true);
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
                // On this fallback path, the dashboard view model is initialized before the main
                // page is shown.
                await this.Scope.Resolve<AccountDashboardViewModel>().Initialize();
                await this.SetMainPage<MainViewModel>(true);
            }
        }

        private async Task ManageBackgroundJobs()
        {
            try
            {
                var jobsMgr = ShinyHost.Resolve<IJobManager>(); // resolved in startup
                // Cancels the showtime job whenever geofence monitoring is turned off in settings.
                // A failure here is only logged.
                if (!jobsMgr.IsNullOrDefault())
                {
                    if (!MobileApp.Instance.Settings.EnableGeofenceMonitoring)
                    {
                        await jobsMgr.Cancel(BackgroundJobConstants.MovieShowtimeJobName);
                    }
                }
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
        }

        #region AppTrackingTransparencyCompletionHandler
        /// <summary>
        /// Runs silent sign-in, then the agreement step that leads to flash cards and the main
        /// page, then the SDK setup, waiting for each in turn.
        /// </summary>
        public async Task AppTrackingTransparencyCompletionHandler()
        {
            await this.LoginSilently();

            await this.CheckForAgreement();

            await InitializeAldevikSDK();
        }

        private async Task InitializeAldevikSDK()
        {
            AldevikSDKHelper aldevikHelper = new AldevikSDKHelper(Scope);
            // The SDK is initialized only when the helper reports it is enabled.
            if (await aldevikHelper.IsAldevikSDKEnabled())
            {
                aldevikHelper.InitializeAldevikSDK();
            }
        }
        #endregion

        #region Agreement
        /// <summary>
        /// Callback for the agreement prompt, so flash cards follow once the agreement step is
        /// done.
        /// </summary>
        public async Task AgreementCompletionHandler()
        {
            //Flash Cards
            await this.CheckForFlashcards();
        }
        #region login silently
        public async Task LoginSilently()
        {
            try
            {
                // Tried only when a token is saved. If the sign-in asks to be refreshed, the flag
                // is cleared and the user is signed out, so the request is not handled twice.
                if (Account.Instance.HasSavedToken)
                {
                    await Account.Instance.LoginSilentlyAsync();
                    if (Account.Instance.ShouldRefreshSignIn)
                    {
                        Account.Instance.ShouldRefreshSignIn = false; //Clear flag, but logout
                        Account.Instance.Logout();
                    }
                }
            }
            catch (RestAuthException)
            {
                // An auth failure signs the user out and queues navigation to the sign-in screen
                // with a description explaining why. Other errors are logged and startup goes on.
                Account.Instance.Logout();
                MainViewModel.HasPendingNavigation = true;
                MainViewModel.PendingNavigationUrl = nameof(SignInViewModel);
                MainViewModel.PendingNavigationParameters.Add("SignInDescription", "You must sign back in due to a security change.");
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
        }
        #endregion
        public async Task CheckForAgreement()
        {
            // When no agreement is needed, flash cards are checked right away; otherwise
            // AgreementCompletionHandler checks them later.
            if (!await this.IsAgreementRequired(false, AgreementCompletionHandler))
            {
                // check if we need to show flashcards
                await this.CheckForFlashcards();
            }
        }
        #endregion

        #region flashcards
        public async Task CheckForFlashcards()
        {
            // Flash cards are considered only when the version changed and is either newer or this
            // is a first launch. Example: last 3.15.0 and current 3.14.0 differ but the current
            // one is older, so without a first launch the main page opens.
            bool hasAppVersionChanged = _ratingMgr.AppVersion.CompareAsVersion(_ratingMgr.LastLaunchAppVersion) != 0;
            // Recomputed here from the rating manager, with the same 0.0.0 default DoStartup uses.
            var lastAppLaunchedVersion = new Version(this._ratingMgr.LastLaunchAppVersion ?? "0.0.0");
            var currentAppVersion = new Version(this._ratingMgr.AppVersion);

            var flashCardCollection = GenerateFlashCards();
            if (hasAppVersionChanged && (currentAppVersion > lastAppLaunchedVersion || Settings.FirstLaunch))
            {
                // An empty card list also falls back to the main page.
                if (flashCardCollection.Count > 0)
                {
                    var parameter = new FlashCardsPageViewModel.Parameter()
                    {
                        FlashCardsToShow = flashCardCollection
                    };
                    await this.SetMainPage<FlashCardsPageViewModel, FlashCardsPageViewModel.Parameter>(parameter, false);
                }
                else
                {
                    await this.SetMainPage<MainViewModel>(true);
                }
            }
            else
            {
                await this.SetMainPage<MainViewModel>(true);
            }
        }
        #endregion
        #endregion

        #region register mobile device
        private async Task RegisterMobileDevice()
        {
            try
            {
                bool pushEnabled = true;
                // Push counts as enabled when no helper is resolved; otherwise the helper's answer
                // is passed on.
                IPushNotificationHelper pushHelper = this.Scope?.Resolve<IPushNotificationHelper>(); // resolved in APP startup instance

                if (pushHelper != null)
                    pushEnabled = await pushHelper.PushNotificationsAllowed();

                MobileApp.Instance.RegisterMobileDeviceAsync(pushEnabled);
            }
            catch(Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
        }
        #endregion

        #region Offline Actions

        /// <summary>
        /// Swallows every exception, so tracking an offline action cannot break startup.
        /// </summary>
        private void TrackOfflineAction(string action)
        {
            try
            {
                Dictionary<string, string> meta = new Dictionary<string, string>();
                // The action is used as both the key and the value in the event metadata.
                meta.Add(action, action);

                MobileApp.Instance.MobileAnalytics.MeasureEvent(AnalyticsCategory.OfflineMode, meta);

                if(action == AnalyticsActions.NoInternet)
                {
                    //report a no internet offline state
                    Dictionary<string, object> data = new Dictionary<string, object>();
                    // Only the no-internet case also sends an offline event, with an empty
                    // payload.
                    TealiumService.TrackEvent("offline_mode", data);
                }
            }
            catch { }
        }

        #endregion
        #region flashcards
        /// <summary>
        /// A first launch is taken to mean a new install.
        /// </summary>
        private bool IsNewInstall()
        {
            return Settings.FirstLaunch;
        }

        /// <summary>
        /// The comparison is strictly greater, so the same version or a lower one is not an
        /// upgrade.
        /// </summary>
        private bool IsAppUpgrade()
        {
            // we won't show flashcards when user rolled back a version with an update (personal EA)
            return _currentAppVersion > _lastAppLaunchedVersion;
        }

        /// <summary>
        /// Builds all seven cards, then filters them by the kind of launch. A new install gets the
        /// four NewInstallOnly cards. An upgrade gets the three AppUpgradeOnly cards, each checked
        /// again by ShouldShowOnAppUpgrade against the last launched version. The unfiltered list
        /// is returned only when neither case applies, and CheckForFlashcards then opens the main
        /// page instead.
        /// </summary>
        private List<FlashCardViewModel> GenerateFlashCards()
        {
            var dummyFlashcards = new List<FlashCardViewModel>
            {
                new FlashCardViewModel(this.Scope) {
                    AnimationFileName = "FlashCards/in_theatre_navigation.json",
                    AnimationBackgroundColor = Color.FromHex("#2FA1A2"),
                    ViewType = FlashCardViewType.NewInstallOnly,
                    AppUpgradeVersionDisplayed = new Version("3.2.0"),
                    FlashCardTitle = "Quick Access at the Theatre",
                    FlashCardMessage = "Everything you need at the theatre is now in one spot - your tickets, member QR code and more.",
                    CurrentAppVersion = _currentAppVersion.ToString()
                },
                new FlashCardViewModel(this.Scope) {
                    AnimationFileName = "FlashCards/watch_list.json",
                    AnimationBackgroundColor = Color.FromHex("#E15F5F"),
                    ViewType = FlashCardViewType.AppUpgradeOnly,
                    AppUpgradeVersionDisplayed = new Version("3.15.0"),
                    FlashCardTitle = "Follow Your Favorite Movies",
                    FlashCardMessage = "Add upcoming movies to your Watch List and get notified about the latest trailer drops, ticketing dates, special movie events.",
                    CurrentAppVersion = _currentAppVersion.ToString()
                },
                new FlashCardViewModel(this.Scope) {
                    AnimationFileName = "FlashCards/progress_bar.json",
                    AnimationBackgroundColor = Color.FromHex("#8171B3"),
                    ViewType = FlashCardViewType.AppUpgradeOnly,
                    AppUpgradeVersionDisplayed = new Version("3.15.0"),
                    FlashCardTitle = "Track Your Rewards Progress",
                    FlashCardMessage = "Easily see your Movie Rewards point balance and progress—and quickly redeem rewards.",
                    CurrentAppVersion = _currentAppVersion.ToString()
                },
                new FlashCardViewModel(this.Scope) {
                    AnimationFileName = "FlashCards/go_now_showtimes.json",
                    AnimationBackgroundColor = Color.FromHex("#3A92DA"),
                    ViewType = FlashCardViewType.AppUpgradeOnly,
                    AppUpgradeVersionDisplayed = new Version("3.15.0"),
                    FlashCardTitle = "Book and Go Now",
                    FlashCardMessage = "Quickly book tickets for movies starting soon at your favorite theatre, right from your Home screen.",
                    CurrentAppVersion = _currentAppVersion.ToString()
                },
                new FlashCardViewModel(this.Scope) {
                    AnimationFileName = "FlashCards/light_and_dark_theme.json",
                    AnimationBackgroundColor = Color.FromHex("#8171B3"),
                    ViewType = FlashCardViewType.NewInstallOnly,
                    AppUpgradeVersionDisplayed = new Version("3.2.0"),
                    FlashCardTitle = "Light and Dark Themes",
                    FlashCardMessage = "Prefer the classic dark theme? You can now switch between light and dark themes.",
                    CurrentAppVersion = _currentAppVersion.ToString()
                },
                new FlashCardViewModel(this.Scope) {
                    AnimationFileName = "FlashCards/cmr_card.json",
                    AnimationBackgroundColor = Color.FromHex("#EEB13D"),
                    ViewType = FlashCardViewType.NewInstallOnly,
                    AppUpgradeVersionDisplayed = new Version("3.2.0"),
                    FlashCardTitle = "Lanrovo Movie Rewards",
                    FlashCardMessage = "Get rewarded for seeing the movies you love! Become a Movie Fan or Movie Club member.",
                    CurrentAppVersion = _currentAppVersion.ToString()
                },
                new FlashCardViewModel(this.Scope) {
                    AnimationFileName = "FlashCards/favorite_theatre_card.json",
                    AnimationBackgroundColor = Color.FromHex("#2FA1A2"),
                    ViewType = FlashCardViewType.NewInstallOnly,
                    AppUpgradeVersionDisplayed = new Version("3.2.0"),
                    FlashCardTitle = "Favorite Theatres",
                    FlashCardMessage = "Save theatres to your favorites list for quicker access.",
                    CurrentAppVersion = _currentAppVersion.ToString()
                }
            };

            if (IsNewInstall())
            {
                return dummyFlashcards.FindAll((flashCard) => { return flashCard.ViewType == FlashCardViewType.NewInstallOnly || flashCard.ViewType == FlashCardViewType.NewInstallOrAppUpgrade; });
            }
            else if (IsAppUpgrade())
            {
                return dummyFlashcards.FindAll((flashCard) => { return flashCard.ViewType == FlashCardViewType.AppUpgradeOnly || flashCard.ViewType == FlashCardViewType.NewInstallOrAppUpgrade; })
                    .FindAll(x => x.ShouldShowOnAppUpgrade(_lastAppLaunchedVersion));
            }
            else
            {
                return dummyFlashcards;
            }

        }
        #endregion

        #region SubClasses
        public class Parameter
        {
            public bool Restarting { get; set; }
        }
        #endregion
    }
}
