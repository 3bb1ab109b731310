/*
 * Builds the home tab by creating many child panel view models and arranging them into one ordered
 * list, `ListData.ListItems`, which the view binds to. `Initialize` creates either the online set
 * of panels or only the offline panel. It then registers for messenger messages and for account
 * and theater events, and runs a first full load. `LoadDataHelper` asks each enabled panel to
 * load: some steps are awaited one by one, and the rest are gathered and awaited together.
 * `PopulateListData` then chooses an ordering and rebuilds the list. The `_isLoading` flag stops
 * loads from overlapping, and `Stop` removes every subscription and stops each child.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

using Autofac;

using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;

using Lanrovo.Mobile.Forms.Enums;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.Messages;
using Lanrovo.Mobile.Forms.Models.Geofencing;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.Utilities;
using Lanrovo.Mobile.Forms.Views.Subscription;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;

using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;

using Shiny;
using Shiny.Locations;

using Xamarin.Essentials;
using Xamarin.Forms;


namespace Lanrovo.Mobile.Forms.ViewModels
{
    public partial class HomeViewModel : TalvabexViewModel, ITalvabexTabViewModel
    {
        /// <summary>
        /// Set by every `RefreshMessage` and cleared by `Refresh` only after a load has actually
        /// run. If the page is busy, loading or not yet initialized, the flag stays set until a
        /// later `RefreshMessage` calls `Refresh` at an idle moment.
        /// </summary>
        private bool RefreshNeeded = false;
        /// <summary>
        /// Each `[ObservableProperty]` field gets a generated public property with the underscore
        /// dropped and the first letter capitalized. The code below reads and writes those
        /// generated properties, so assignments raise `PropertyChanged`.
        /// </summary>
        [ObservableProperty]
        private AccountDashboardViewModel _accountDashboardViewModel;
        [ObservableProperty]
        private TalvabexPlatinumGradientViewModel _talvabexPlatinumGradientViewModel;
        [ObservableProperty]
        private RewardProgressBarViewModel _rewardProgressBarViewModel;
        [ObservableProperty]
        private FeaturedMoviesViewModel _featuredMoviesViewModel;
        [ObservableProperty]
        private GoNowViewModel _goNowViewModel;
        [ObservableProperty]
        private FeaturedRewardsScrollerViewModel _featuredRewardsScrollerViewModel;
        [ObservableProperty]
        private HomePromoAdViewModel _homePromoAdViewModel;
        [ObservableProperty]
        private HomeFavoriteTheatersViewModel _homeFavoriteTheatersViewModel;
        [ObservableProperty]
        private HomeWatchListViewModel _homeWatchListViewModel;
        [ObservableProperty]
        private OfflineViewModel _offlineViewModel;
        [ObservableProperty]
        private LocateSearchTheatersViewModel _locateSearchTheatersViewModel;
        [ObservableProperty]
        private PushNotificationPromptViewModel _pushNotificationPromptViewModel;
        [ObservableProperty]
        private DismissiblePushNotificationPromptViewModel _dismissiblePushNotificationPromptViewModel;
        [ObservableProperty]
        private UpsellSIATViewModel _upsellSIATViewModel;
        /// <summary>
        /// Created only in `Initialize`, and only when online and the account already has an
        /// invalid payment, so it is null in every other case; `ShowFailedPaymentView` tests for
        /// that.
        /// </summary>
        [ObservableProperty]
        private FailedSubscriptionPaymentViewModel _failedSubscriptionsPaymentVM;
        [ObservableProperty]
        private BulletinViewModel _bulletinVM;
        /// <summary>
        /// Controls whether `LocateSearchTheatersViewModel` is placed in the list. It is set true
        /// when the account has no favorites, or when the favorites panel reports it is hidden, and
        /// false when favorites exist.
        /// </summary>
        [ObservableProperty]
        private bool _showLocateSearchTheater;
        [ObservableProperty]
        private HotMovieViewModel _hotMovieViewModel;
        [ObservableProperty]
        private RecommendedMoviesViewModel _recommendedMoviesViewModel;
        /// <summary>
        /// Scratch list rebuilt on every `PopulateListData` call. It is cleared, filled by one
        /// ordering method, stripped of nulls and then copied into `ListData.ListItems`.
        /// </summary>
        private List<Object> _listViewModels = new List<object>();
        /// <summary>
        /// Generated `DynamicHomeOrder` is filled from the server in `SetDaysTimeWindowOrderPanel`.
        /// Together with the dashboard's `DisplayYourTickets`, it chooses between the first and
        /// second panel orderings.
        /// </summary>
        [ObservableProperty]
        public bool _dynamicHomeOrder;

        /// <summary>
        /// Title of the alert `LoadDataHelper` shows when a load fails while the login state has
        /// stayed the same.
        /// </summary>
        const string InlineErrorTitle = "Loading Error";
        const string InlineErrorMsg = "There was an error loading Home Page Data";
        private HotMovieTracking tracking;
        /// <summary>
        /// Reentrancy guard for `LoadDataHelper`: a call made while another is still running
        /// returns at once and loads nothing. `Refresh` also checks it before loading.
        /// </summary>
        private bool _isLoading = false;
        /// <summary>
        /// Set in `OnLocationUpdated` on Android when nearby theaters were loaded;
        /// `RefreshTheatersListOnAndroid` reads and clears it.
        /// </summary>
        private bool _refreshNearByTheatersListOnAndroid = false;
        private string hotMovieIdString = String.Empty;
        /// <summary>
        /// Injected service that `RegisterConfirmationGeofence` uses to read and write the cached
        /// geofence events.
        /// </summary>
        private IDataService _dataService;

        /// <summary>
        /// Bound to `PullRefresh`; on the online path this reloads every panel after dismissing the
        /// hot movie panel.
        /// </summary>
        public ICommand PullRefreshCommand { get; protected set; }
        /// <summary>
        /// Runs `LoadData`, passing the command's bool parameter as `registerGeofence`; every run
        /// is a full load.
        /// </summary>
        public ICommand RefreshCommand { get; protected set; }
        /// <summary>
        /// Used by the welcome popup, which binds to this view model; both commands close the popup
        /// and record that it was shown.
        /// </summary>
        public ICommand MCPWelcomeMessageCloseCommand { get; protected set; }
        public ICommand MCPWelcomeMessageCTACommand { get; protected set; }

        /// <summary>
        /// Reads the global app mode on every access, so the result can differ between two checks
        /// made within one load.
        /// </summary>
        private bool IsOnline
        {
            get { return MobileApp.Instance.Mode == MobileAppMode.Online; }
        }

        // exposed to facilitate binding from view
        public bool ShowDashboard
        {
            get
            {
                // The dashboard view model is resolved only in `Initialize`, so the dashboard is
                // hidden before that runs.
                if (AccountDashboardViewModel == null)
                {
                    return false;
                }

                return AccountDashboardViewModel.ShowDashboard;
            }
        }

        public bool ShowSignInView
        {
            get
            {
                // The signed-out view model is assigned in `Initialize` whatever the login state,
                // so this returns false only before initialization.
                if (SignedOutUserViewModel == null)
                {
                    return false;
                }

                return SignedOutUserViewModel.ShowSignInView;
            }
        }

        public bool ShowRecommendedMoviesView
        {
            get {
                // Depends only on login state and the app setting, not on whether
                // `RecommendedMoviesViewModel` exists; that view model is created only on the
                // online path of `Initialize`.
                return (Account.Instance.IsLoggedIn
                        && MobileApp.Instance.Settings.EnableRecommendedMovies);
            }
        }

        public bool ShowHotMovieView
        {
            get
            {
                return (HotMovieViewModel != null
                        && MobileApp.Instance.Settings.EnableHotMovieView);
            }
        }

        public bool ShowRewardProgressView
        {
            get
            {
                // The account summary is required because `LoadDataHelper` passes
                // `AccountSummary.LoyaltyPoints` into the progress bar when it loads.
                return (RewardProgressBarViewModel != null && MobileApp.Instance.Settings.EnableRewardProgressBarView
                        && Account.Instance.IsLoggedIn && Account.Instance.AccountSummary != null);
            }
        }

        public bool ShowBulletinView
        {
            get { return (BulletinVM != null && MobileApp.Instance.Settings.EnableBulletinView); }
        }

        public bool ShowMCPView
        {
            get
            {
                // All five checks must pass. For example, a tier message with title "Gold" but a
                // description of only spaces makes this false, and the gradient panel is left out
                // of both orderings.
                return (TalvabexPlatinumGradientViewModel is not null
                    && MobileApp.Instance.Settings.EnableTalvabexPlatinumGradientView
                    && MCPSubscriptionsTierProgressMessage is not null
                    && !string.IsNullOrWhiteSpace(MCPSubscriptionsTierProgressMessage?.Title)
                    && !string.IsNullOrWhiteSpace(MCPSubscriptionsTierProgressMessage?.Description));
            }
        }

        public bool ShowPromoAdView
        {
            get
            {
                return (HomePromoAdViewModel != null
                        && MobileApp.Instance.Settings.EnableHomePagePromoAdsView);
            }
        }

        public bool ShowFeaturedMoviesView
        {
            get
            {
                return (FeaturedMoviesViewModel != null
                        && MobileApp.Instance.Settings.EnableFeaturedMoviesView);
            }
        }

        public bool ShowWatchListView
        {
            get
            {
                // Depends only on settings and login, not on `HomeWatchListViewModel`, which
                // `LoadDataHelper` and the ordering methods create on first use when this is true.
                return MobileApp.Instance.Settings.EnableHomeWatchListView && Account.Instance.IsLoggedIn && MobileApp.Instance.Settings.WatchListActive;
            }
        }

        public bool ShowGoNowView
        {
            get
            {
                return GoNowViewModel != null
                        && MobileApp.Instance.Settings.EnableGoNowView;
            }
        }

        public bool ShowFeaturedRewardsScrollerView
        {
            get
            {
                return FeaturedRewardsScrollerViewModel != null
                        && MobileApp.Instance.Settings.EnableFeaturedRewardsScrollerView;
            }
        }

        public bool ShowFailedPaymentView
        {
            // Because the view model is created only during `Initialize`, a payment that becomes
            // invalid later does not show this panel unless `Initialize` runs again.
            get { return FailedSubscriptionsPaymentVM is not null && Account.Instance.HasInvalidPayment; }
        }

        public bool ShowUpsellSIATView
        {
            get
            {
                // True only for a logged-in user whose summary shows at least one ticket
                // (`TicketsCount > 0`) while the dashboard is not displaying tickets.
                // `AccountDashboardViewModel` is read last, so it is reached only after every
                // earlier check passes.
                if (UpsellSIATViewModel != null
                        && MobileApp.Instance.Settings.EnableUpsellSIATView
                        && Account.Instance.IsLoggedIn
                        && Account.Instance.AccountSummary != null
                        && Account.Instance.AccountSummary.TicketsCount > 0
                        && !AccountDashboardViewModel.DisplayYourTickets)
                {
                    return true;
                }

                return false;
            }
        }

        public bool ShowLocationDisplay
        {
            // `HomeLocationDisplayViewModel` is created only on the online path of `Initialize`.
            get { return HomeLocationDisplayViewModel != null; }
        }

        private HomeLocationDisplayViewModel _homeLocationDisplayViewModel;

        public HomeLocationDisplayViewModel HomeLocationDisplayViewModel
        {
            get { return _homeLocationDisplayViewModel; }
            // `SetProperty` raises `PropertyChanged` only when the new value differs from the
            // stored one.
            set { SetProperty(ref _homeLocationDisplayViewModel, value); }
        }

        private SignedOutUserExpandedViewModel _signedOOutUserVM;
        public SignedOutUserExpandedViewModel SignedOutUserViewModel
        {
            get
            {
                return _signedOOutUserVM;
            }
            // Unlike `SetProperty`, this raises `PropertyChanged` on every assignment, even when
            // the same instance is set again.
            protected set
            {
                _signedOOutUserVM = value;
                RaisePropertyChanged(nameof(SignedOutUserViewModel));
            }
        }

        /// <summary>
        /// The null-conditional chain makes this null when there is no account instance or no
        /// customer status; `ShowMCPView` treats null as hidden.
        /// </summary>
        public Message MCPSubscriptionsTierProgressMessage => Account.Instance?.CustomerAcctStatus?.SubscriptionsTierProgressMessage;
        public string MCPWelcomeMessageTitle
        {
            get
            {
                // Returns the welcome title, or an empty string when the customer status is absent
                // or the title is blank, so the popup binding never receives null.
                if (!string.IsNullOrWhiteSpace(Account.Instance.CustomerAcctStatus?.HomePageSubscriptionsTierWelcomeMessage.Title))
                {
                    return Account.Instance.CustomerAcctStatus.HomePageSubscriptionsTierWelcomeMessage.Title;
                }
                return string.Empty;
            }
        }

        public string MCPWelcomeMessageDescription
        {
            get
            {
                // Same rule as the title: an empty string when status is missing or the
                // description is blank or whitespace.
                if (!string.IsNullOrWhiteSpace(Account.Instance.CustomerAcctStatus?.HomePageSubscriptionsTierWelcomeMessage.Description))
                {
                    return Account.Instance.CustomerAcctStatus.HomePageSubscriptionsTierWelcomeMessage.Description;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Wires commands and the theater-change subscription at construction; the data itself is
        /// loaded later by `Initialize`.
        /// </summary>
        public HomeViewModel(ILifetimeScope scope, IDataService dataService) : base(scope)
        {
            Title = "Home";
            InAppMessagePageName = "Home";
 
            _dataService = dataService;

            // Subscribed here rather than in `Initialize`, so theater changes are handled from
            // construction onward; `Stop` removes the handler.
            MobileApp.Instance.SelectedTheaterChanged += OnSelectedTheaterChanged;

            // initialize other commands
            this.PullRefreshCommand = SetupAsyncCommand(PullRefresh, false, true);
            this.RefreshCommand = SetupAsyncCommand<bool>(LoadData, false, false);
            this.TryAgainCommand = SetupAsyncCommand(ReloadData);

            MCPWelcomeMessageCloseCommand = this.SetupAsyncCommand(this.MCPWelcomeMessageCloseHandler);
            MCPWelcomeMessageCTACommand = this.SetupAsyncCommand(this.MCPWelcomeMessageCTAHandler);

            // set initial state on page load, wait for initial data to load.
            this.IsBusy = true;

            // Page-view tracking happens automatically; `TrackAnalytics` adds the home-specific
            // events at the end of `Initialize`.
            this.AutoTrackTealiumPageView = true;
        }

        public override void Stop()
        {
            base.Stop();
            // Removes every messenger registration `Initialize` made for this instance in one
            // call. The event detachments below are harmless even if `Initialize` never attached
            // them, since removing an absent handler does nothing.
            WeakReferenceMessenger.Default.UnregisterAll(this);
            Account.Instance.LoginStateChanged -= this.Instance_LoginStateChanged;
            MobileApp.Instance.SelectedTheaterChanged -= OnSelectedTheaterChanged;
            if (HomeFavoriteTheatersViewModel != null)
            {
                HomeFavoriteTheatersViewModel.PropertyChanged -= HomeFavoriteTheatersViewModel_PropertyChanged;
            }

            // Null-conditional calls are needed because most children exist only on the online
            // path and some only under extra conditions, such as the failed-payment panel.
            SignedOutUserViewModel?.Stop();
            HomePromoAdViewModel?.Stop();
            FeaturedMoviesViewModel?.Stop();
            FeaturedRewardsScrollerViewModel?.Stop();
            HomeFavoriteTheatersViewModel?.Stop();
            HomeWatchListViewModel?.Stop();
            LocateSearchTheatersViewModel?.Stop();
            PushNotificationPromptViewModel?.Stop();
            UpsellSIATViewModel?.Stop();
            DismissiblePushNotificationPromptViewModel?.Stop();
            OfflineViewModel?.Stop();
            FailedSubscriptionsPaymentVM?.Stop();
            BulletinVM?.Stop();
            GoNowViewModel?.Stop();
            RewardProgressBarViewModel?.Stop();
            HomeLocationDisplayViewModel?.Stop();
            HotMovieViewModel?.Stop();
            RecommendedMoviesViewModel?.Stop();
        }

        #region Page Lifecycle

        /// <summary>
        /// Initialize the page view model
        /// </summary>
        /// <returns></returns>
        public override async Task Initialize()
        {
            // `IsInitialized` stays false through setup so that a `RefreshMessage` arriving
            // mid-initialization does not start a load. A fresh `ListViewModel` replaces any list
            // from an earlier run.
            await base.Initialize();

            this.IsInitialized = false;
            this.ListData = new ListViewModel();

            // build the various portions of the home page
            this.AccountDashboardViewModel = Scope.Resolve<AccountDashboardViewModel>();
            // Always created so `ShowSignInView` can bind, but only initialized when no one is
            // logged in; `LoadDataHelper` later loads its local tickets in the same case.
            this.SignedOutUserViewModel = new SignedOutUserExpandedViewModel(Scope);
            if (!Account.Instance.IsLoggedIn)
            {
                await this.SignedOutUserViewModel.Initialize();
            }

            // NOTE: also need to be careful when creating these VMs while online so we don't allocate space for stuff we don't need
            if (this.IsOnline)
            {
                // Shows a loading placeholder until the panels are ready;
                // `RemoveLoadingIndicators` in `PopulateListData` takes it out again.
                AddLoadingIndicatorToListData();
                HomeLocationDisplayViewModel = new HomeLocationDisplayViewModel(Scope);

                RewardProgressBarViewModel = Scope.Resolve<RewardProgressBarViewModel>();
                RewardProgressBarViewModel.ShowCTA = true;
                // `ShowRewardProgressView` is computed, so it must be raised explicitly once its
                // view model exists.
                RaisePropertyChanged(nameof(ShowRewardProgressView));

                // Checked once here: the failed-payment panel exists only if the payment was
                // already invalid at initialization.
                if (Account.Instance.HasInvalidPayment)
                {
                    FailedSubscriptionsPaymentVM = new FailedSubscriptionPaymentViewModel(Scope);
                }
                HomePromoAdViewModel = new HomePromoAdViewModel(Scope);

                // Receives the theater selected at this moment and `TryAgainCommand`, so its retry
                // reloads only the panels flagged for retry.
                FeaturedMoviesViewModel = new FeaturedMoviesViewModel(Scope, MobileApp.Instance.SelectedTheater, TryAgainCommand, true);
                FeaturedRewardsScrollerViewModel = new FeaturedRewardsScrollerViewModel(Scope, TryAgainCommand);
                HomeFavoriteTheatersViewModel = new HomeFavoriteTheatersViewModel(Scope);
                HomeFavoriteTheatersViewModel.PropertyChanged += HomeFavoriteTheatersViewModel_PropertyChanged;
                // Passes this view model's own type, which `OnLocationUpdated` compares with a
                // message's `CallingContextType` to skip location updates that came from this same
                // type.
                LocateSearchTheatersViewModel = new LocateSearchTheatersViewModel(Scope, 5, LocateSearchTheaterMode.SearchNearByTheaters, this.GetType());
                LocateSearchTheatersViewModel.SetTryAgainCommand(TryAgainCommand);
                BulletinVM = new BulletinViewModel(this.Scope, this.TryAgainCommand);
                GoNowViewModel = new GoNowViewModel(Scope, TryAgainCommand);

                TalvabexPlatinumGradientViewModel = new TalvabexPlatinumGradientViewModel(Scope);
                UpsellSIATViewModel = new UpsellSIATViewModel(Scope);

                HotMovieViewModel = new HotMovieViewModel(Scope);
                RecommendedMoviesViewModel = new RecommendedMoviesViewModel(Scope);

                DismissiblePushNotificationPromptViewModel = new DismissiblePushNotificationPromptViewModel(Scope, Scope.Resolve<IPushNotificationHelper>());
            }
            else
            {
                // Offline initialization creates only the offline panel; the online children stay
                // null, so `PopulateListData` shows just this panel.
                OfflineViewModel = new OfflineViewModel(Scope);
            }

            // Created and initialized in both modes. The online orderings always append it as the
            // last list item.
            PushNotificationPromptViewModel = new PushNotificationPromptViewModel(Scope);
            await PushNotificationPromptViewModel.Initialize();

            // register for relevant messages
            WeakReferenceMessenger.Default.Register<RefreshMessage>(this, async (r, msg) =>
            {
                // A change in push settings re-initializes both prompt panels before the general
                // refresh. Every `RefreshMessage`, of any flag, then marks a refresh as needed and
                // tries it.
                if (msg.RefreshFlag == RefreshFlag.PushNotificationSettingChanged)
                {
                    if (PushNotificationPromptViewModel != null)
                    {
                        await PushNotificationPromptViewModel.Initialize();                    
                    }
                    if (DismissiblePushNotificationPromptViewModel != null)
                    {
                        await DismissiblePushNotificationPromptViewModel.Initialize();
                    }
                }
                this.RefreshNeeded = true;
                await this.Refresh();
            });

            // login/out actions
            Account.Instance.LoginStateChanged += this.Instance_LoginStateChanged;

            // reward redeemed messages
            WeakReferenceMessenger.Default.Register<RewardRedeemedMessage>(this, this.OnRewardRedeemed);

            // getting app life cycle Message
            WeakReferenceMessenger.Default.Register<AppLifeCycleEventMessage>(this, this.OnAppLifeCycleEvent);

            // Purchased Ticket Message
            WeakReferenceMessenger.Default.Register<TicketPurchasedMessage>(this, this.OnTicketPurchased);

            // ticket Updated Message
            WeakReferenceMessenger.Default.Register<TicketUpdatedMessage>(this, this.OnTicketUpdated);

            // Hot Movie Panel on Home Page
            WeakReferenceMessenger.Default.Register<HotMovieDismissedMessage>(this, async (_, msg) =>
            {
                // Unless the message asks to keep the panel, shows the loading placeholder and
                // runs a full load. With the hot panel gone, that load fills the other panels.
                if (!msg.RetainHotMoviePanelFlag)
                {
                    AddLoadingIndicatorToListData();
                    await LoadData(false);
                }
            });

            // for update of location from GPS
            WeakReferenceMessenger.Default.Register<LocationUpdatedMessage>(this, async (receipient, locationUpdateMessage) =>
            {
                // Location messages go through `OnLocationUpdated`, which skips messages raised
                // from this view model's own type.
                await OnLocationUpdated(locationUpdateMessage);
            });

            WeakReferenceMessenger.Default.Register<ZipCodeEntryMessage>(this, this.OnZipCodeSelected);



            // The first online load passes true as `registerGeofence`. Offline, nothing is
            // downloaded, so the list is filled directly with the offline panel.
            if (this.IsOnline)
            {
                // go ahead and load all data upon initial page load
                await this.LoadData(true);
            }
            else
            {
                // populate as it won't do a download
                this.PopulateListData();
            }

            // Only now may `Refresh` run. `RaiseAllPropertiesChanged` makes every computed Show
            // property re-evaluate against the loaded data.
            this.IsInitialized = true;

            this.IsBusy = false;
            this.RaiseAllPropertiesChanged();
            TrackAnalytics();
        }

        public static void TrackHomePageEvent(string elementName, int? positionNumber = null)
        {
            // Uses the event name "click_N" when a position is given, so position 3 gives
            // "click_3"; without a position it records a scroll event. Either way the element name
            // is the only parameter, and failures are logged rather than thrown.
            try
            {

                var parameters = new Dictionary<string, string>
                                                {
                                                    { AnalyticsHomePageParams.ElementName, elementName},
                                                };

                if (positionNumber.HasValue)
                {
                    var position = String.Format("click_{0}", positionNumber.Value);
                    Analytics.MeasureEvent(position, parameters, false);
                }
                else
                {
                    Analytics.MeasureEvent(AnalyticsEventIds.Scroll, parameters, false);
                }
            }
            catch (Exception e)
            {
                MobileApp.Instance.LogException(e);
            }
        }

        async void OnTicketUpdated(object r, TicketUpdatedMessage message)
        {
            // `async void` handler, so exceptions must be caught here or nothing would observe
            // them. The account summary is refreshed before `PullRefresh` so the reloaded panels
            // see the updated tickets.
            try
            {
                await Account.Instance.RefreshAccountSummary(false);

                await PullRefresh();
            }
            catch (Exception e)
            {
                MobileApp.Instance.LogException(e);
            }
        }

        async void OnTicketPurchased(object r, TicketPurchasedMessage param)
        {
            try
            {
                // A purchase for the movie shown in the hot movie panel dismisses that panel
                // before the full reload, so the regular panels are loaded and listed.
                if (_hotMovieViewModel != null && param.MovieId == _hotMovieViewModel.LanrovoId)
                {
                    _hotMovieViewModel.DismissHotMovie();
                }

                await LoadData(false);
            }
            catch (Exception e)
            {
                MobileApp.Instance.LogException(e);
            }
        }

        void OnAppLifeCycleEvent(object r, AppLifeCycleEventMessage message)
        {
            // On resume, both push prompt panels recompute whether their card should show; other
            // lifecycle events are ignored.
            if (message.EventThatHappened == AppLifeCycleEvent.OnResume)
            {
                PushNotificationPromptViewModel?.RefreshCardVisibility();
                DismissiblePushNotificationPromptViewModel?.RefreshCardVisibility();
            }
        }

        /// <summary>
        /// Refresh the view model
        /// </summary>
        /// <returns></returns>
        private async Task Refresh()
        {
            // All four conditions must hold; otherwise nothing loads now and `RefreshNeeded`
            // remains true. The flag is cleared only after the load completes.
            if (this.RefreshNeeded && !this.IsBusy && !this._isLoading && this.IsInitialized)
            {
                await this.LoadData(false);
                this.RefreshNeeded = false;
            }
        }

        private async Task PullRefresh()
        {
            try
            {
                // Online, dismisses the hot movie panel before a full reload; offline, retries
                // through the offline panel's own command. The finally block clears
                // `IsPullRefreshing` so the pull spinner stops even when loading throws.
                if (IsOnline)
                {
                    HotMovieViewModel.DismissHotMovie();
                    await LoadData(false);
                }
                else
                {
                    OfflineViewModel?.TryAgainCommand.Execute(null);
                }
            }
            finally
            {
                this.IsPullRefreshing = false;
            }
        }

        private async Task LoadDataHelper(bool shouldLoadAll, bool registerGeofence)
        {

            // A call made while a load is running is dropped, not queued. The flag is cleared in
            // finally, so an exception cannot leave loading permanently blocked.
            if (this._isLoading)
            {
                return;
            }

            this._isLoading = true;
            // Login state is captured up front; the catch block compares it to suppress the error
            // alert when the user logged in or out during the load.
            var isLoggedIn = Account.Instance.IsLoggedIn;

            try
            {
                IsBusy = true;
                this.ShowTryAgain = false;
                // `SetDaysTimeWindowOrderPanel` sets `IsBusy` false in its own finally, so
                // `IsBusy` is false for the rest of this load; `_isLoading` is what still prevents
                // overlapping loads.
                await SetDaysTimeWindowOrderPanel();
                List<Task>loadingTasks = new List<Task>();

                // The dashboard is told whether this is a pull refresh, and its visibility is
                // raised right away instead of waiting for the finally block.
                await this.AccountDashboardViewModel.RequestUpdate(this.IsPullRefreshing);
                OnPropertyChanged(nameof(ShowDashboard));

                // NOTE: giving the account dashboard a moment to start loading
                await Task.Delay(100);

                // before we can get the view up and visible, we need to go online
                if (this.IsOnline)
                {
                    // we only want to load data if we are online
                    if (ShowHotMovieView)
                    {
                        // The hot movie loads first and on its own, because its visibility decides
                        // whether any other panel is loaded at all.
                        await HotMovieViewModel.LoadData();
                    }

                    // While the hot movie panel shows, every other panel is skipped and
                    // `PopulateListData` lists only the hot movie.
                    if (!HotMovieViewModel.ShowHotMoviePanel)
                    {
                        // Each block below follows the same rule: a panel loads when this is a
                        // full load (`shouldLoadAll`) or when that panel's last load left
                        // `ShowTryAgain` set. So a `ReloadData` call retries only the panels that
                        // failed.
                        if (shouldLoadAll || RewardProgressBarViewModel.ShowTryAgain)
                        {
                            if (Account.Instance.AccountSummary != null && ShowRewardProgressView)
                            {
                                // Animation is switched off before loading; the finally block
                                // switches it back on so the bar animates to the new points value.
                                RewardProgressBarViewModel.ReadyToAnimate = false;
                                await RewardProgressBarViewModel?.LoadData(Account.Instance.AccountSummary.LoyaltyPoints, true);
                            }
                        }

                        // The recommended-movies preload is called without awaiting or collecting
                        // its result, so the sequence continues immediately.
                        if (shouldLoadAll || FeaturedMoviesViewModel.ShowTryAgain)
                        {
                            if (ShowFeaturedMoviesView)
                            {
                                // Preload recommended movies data in the background (if applicable)
                                FeaturedMoviesViewModel?.PreLoadRecommendedMoviesData();
                            }
                        }

                        if (shouldLoadAll || BulletinVM.ShowTryAgain)
                        {
                            if (ShowBulletinView)
                            {
                                // Tasks added to `loadingTasks` are started now and awaited
                                // together at `Task.WhenAll` further down, so these panels load
                                // concurrently.
                                loadingTasks.Add(BulletinVM?.LoadData());
                            }
                        }

                        if (shouldLoadAll || HomePromoAdViewModel.ShowTryAgain)
                        {
                            if (ShowPromoAdView)
                            {
                                loadingTasks.Add(HomePromoAdViewModel?.GetMobileHomePromosAsync());
                            }
                        }

                        // This is really just making sure we are only updating the movie ordering during the initial load and not after tickets are purchased
                        if (shouldLoadAll || FeaturedMoviesViewModel.ShowTryAgain)
                        {
                            if (ShowFeaturedMoviesView)
                            {
                                loadingTasks.Add(FeaturedMoviesViewModel?.LoadData());
                            }
                        }


                        if (shouldLoadAll || GoNowViewModel.ShowTryAgain)
                        {
                            // The go-now panel needs a selected theater as well as its setting;
                            // without one it is not loaded.
                            if (GoNowViewModel.IsTheaterSelected && ShowGoNowView)
                            {
                                loadingTasks.Add(GoNowViewModel?.LoadGoNowData());
                            }
                        }

                        if (shouldLoadAll || FeaturedRewardsScrollerViewModel.ShowTryAgain)
                        {
                            if (ShowFeaturedRewardsScrollerView)
                            {
                                loadingTasks.Add(FeaturedRewardsScrollerViewModel?.LoadData());
                            }
                        }

                        if (shouldLoadAll || UpsellSIATViewModel.ShowTryAgain)
                        {
                            if (ShowUpsellSIATView)
                            {
                                loadingTasks.Add(UpsellSIATViewModel?.LoadData());
                            }
                        }

                        // Both push prompt panels are re-initialized on a full load regardless of
                        // any setting, since their own state decides whether they show.
                        if (shouldLoadAll || PushNotificationPromptViewModel.ShowTryAgain)
                        {
                            loadingTasks.Add(PushNotificationPromptViewModel?.Initialize());
                        }

                        if (shouldLoadAll || DismissiblePushNotificationPromptViewModel.ShowTryAgain)
                        {
                            loadingTasks.Add(DismissiblePushNotificationPromptViewModel?.Initialize());
                        }

                        // now we want to load favorites if it we have those, if we don't we don't load it
                        if (Account.Instance.Favorites.Count > 0)
                        {
                            // With favorites, the locate panel is hidden and the favorites panel
                            // loads. Without favorites, the locate panel loads and is shown. On a
                            // partial reload where neither panel is flagged for retry, nothing
                            // here runs and `ShowLocateSearchTheater` keeps its previous value.
                            this.ShowLocateSearchTheater = false;
                            if (shouldLoadAll || HomeFavoriteTheatersViewModel.ShowTryAgain)
                            {
                                loadingTasks.Add(HomeFavoriteTheatersViewModel?.Initialize());
                            }
                        }
                        else if (shouldLoadAll || LocateSearchTheatersViewModel.ShowTryAgain)
                        {
                            loadingTasks.Add(LocateSearchTheatersViewModel?.Initialize());
                            ShowLocateSearchTheater = true;
                        }


                        // Local tickets for a signed-out user are awaited in sequence rather than
                        // added to the parallel tasks.
                        if (!Account.Instance.IsLoggedIn)
                        {
                            if (shouldLoadAll || SignedOutUserViewModel.ShowTryAgain)
                            {
                                await SignedOutUserViewModel?.LoadLocalTickets();
                            }
                        }
                        if (ShowWatchListView)
                        {
                            // The watch list is fetched first, then the view model is created on
                            // first use and told to load. The fetch argument is false only during
                            // a pull refresh.
                            await Account.Instance.GetCustomerWatchList(!IsPullRefreshing);
                            if (HomeWatchListViewModel == null)
                            {
                                HomeWatchListViewModel = new HomeWatchListViewModel(Scope);
                            }
                            HomeWatchListViewModel?.LoadWatchList();
                        }

                        // display the dismissable popup runs once upon initial entry to the cnkhome view page
                        if (IsMCPTier && !Settings.HasShownWelcomeToMCPlatiniumPopUp)
                        {
                            // The popup binds to this view model for its title, description and
                            // commands. The shown flag is set only when the popup is closed, its
                            // call-to-action is used or its background is tapped. So if the popup
                            // is skipped here, it is tried again on the next load.
                            var popUpPage = new WelcomeToMovieClubPlatinumPopUpPage
                            {
                                BindingContext = this,
                                CloseWhenBackgroundIsClicked = true
                            };

                            popUpPage.BackgroundClicked += WelcomeToMcpPopUp_BackgroundClicked;

                            // The welcome popup is pushed only when no other popup is open, so it
                            // never stacks on top of another.
                            if (PopupNavigation.Instance.PopupStack.Count == 0)
                            {
                                await PopupNavigation.Instance.PushAsync(popUpPage);
                            }
                        }

                        if (ShowRecommendedMoviesView)
                        {
                            await Account.Instance.GetCustomerMovieScroller();
                            // On Android the view model is replaced by a new instance on every
                            // load, raising two property changes (null, then the new instance);
                            // other platforms reuse the existing instance.
                            if (Device.RuntimePlatform == Device.Android)
                            {
                                RecommendedMoviesViewModel = null;
                                RecommendedMoviesViewModel = new RecommendedMoviesViewModel(Scope);
                            }
                            RecommendedMoviesViewModel?.GetRecommendedMovies(TargetPage.HomePage);
                        }

                        // Waits for every panel added to `loadingTasks`; an exception from any of
                        // them surfaces here and goes to the catch block.
                        await Task.WhenAll(loadingTasks.ToArray());

                    }
                    // Runs on every online load, including when the hot movie panel is showing, so
                    // the list is always rebuilt after loading.
                    PopulateListData();
                }
            }
            catch (Exception ex)
            {
                this.HandleException(ex);

                if(isLoggedIn == Account.Instance.IsLoggedIn)
                {
                    // The alert is skipped when login state changed during the load, because a
                    // login change starts its own full reload through `LoginChangeUpdateAsync`.
                    this.ShowAlert(InlineErrorTitle, "There was an error loading Home Page Data Please pull to refresh to try again.", "OK");
                }
            }
            finally
            {
                // Always runs, so busy and loading flags are reset, the progress bar may animate
                // and all Show properties are re-raised, whether the load succeeded, failed or was
                // skipped offline.
                this.IsBusy = false;
                this._isLoading = false;
                if(this.RewardProgressBarViewModel != null)
                {
                    this.RewardProgressBarViewModel.ReadyToAnimate = true;
                }
                this.RaiseAllPropertiesChanged();
            }
        }

        async Task MCPWelcomeMessageCloseHandler()
        {
            await CloseWelcomeMessagePopUp();
        }

        async Task MCPWelcomeMessageCTAHandler()
        {
            // Closes the popup first, recording that it was shown, then navigates to the web page
            // configured in `McpMoreInfoURL`.
            await CloseWelcomeMessagePopUp();

            var param = new BasicWebViewModel.Parameters
            {
                WebUrl = MobileApp.Instance.Settings.McpMoreInfoURL,
            };

            await Navigate<BasicWebViewModel, BasicWebViewModel.Parameters>(param);
        }

        private async Task CloseWelcomeMessagePopUp()
        {
            // The flag is saved before the popup is popped, so even if popping fails the popup is
            // not offered again.
            Settings.HasShownWelcomeToMCPlatiniumPopUp = true;
            await PopupNavigation.Instance.PopAsync(true);
        }

        /// <summary>
        /// Load the home page data
        /// </summary>
        /// <returns></returns>
        private async Task LoadData(bool registerGeofence = false)
        {
            // Wraps a full load (`shouldLoadAll` true) in a performance trace and breadcrumbs. If
            // `LoadDataHelper` returns early because a load is running, the trace still records
            // that short call.
            var loadTimeHomeTabCustomTrace = Performance.StartTrace(FirebasePerformanceCustomTrace.LoadTimeHomeTab);

            MobileApp.Instance.LeaveBreadcrumb(BreadcrumbLevel.Level5, "HomeViewModel.LoadData Start", null);
            await this.LoadDataHelper(true, registerGeofence);
            MobileApp.Instance.LeaveBreadcrumb(BreadcrumbLevel.Level5, "HomeViewModel.LoadData End", null);

            Performance.StopTrace(loadTimeHomeTabCustomTrace);
        }

        private async Task ReloadData()
        {
            // Partial reload that retries only panels whose `ShowTryAgain` is set; this is what
            // `TryAgainCommand` runs.
            await this.LoadDataHelper(false, false);
        }

        private async Task LoginChangeUpdateAsync()
        {
            try
            {
                // The list is emptied before reloading so content belonging to the previous login
                // state is not shown while the new data loads.
                this.OnPropertyChanged(nameof(this.ShowDashboard));
                this.OnPropertyChanged(nameof(this.ShowSignInView));

                // blank out old list view items
                this.ListData.ListItems.Clear();

                // reload data from the backend
                await this.LoadDataHelper(true, false);
            }
            catch (Exception e)
            {
                MobileApp.Instance.LogException(e);
            }
            finally
            {
                // Raised again after the load because signing in or out changes whether the
                // sign-in view shows.
                RaisePropertyChanged(nameof(this.ShowSignInView));
            }
        }

        private async Task SetDaysTimeWindowOrderPanel()
        {
            try
            {
                // Sends the current local time to the server and copies the returned flag into
                // `DynamicHomeOrder` when a response comes back. On a null response or an error,
                // the previous value is kept, which starts as false. `IsBusy` is set false in
                // finally.
                this.IsBusy = true;

                var client = new MobileClient();
                var dynamicHomePageOrder = await client.IsDynamicHomeOrder(DateTime.Now);

                if (dynamicHomePageOrder != null)
                {
                    var result = dynamicHomePageOrder.Data;
                    this.DynamicHomeOrder = dynamicHomePageOrder.Data;
                }
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
            finally
            {
                this.IsBusy = false;
            }
        }

        private void DisplayFirstOrderPanels()
        {
            // First ordering: recommended movies, bulletin, gradient, failed payment, upsell,
            // go-now, watch list, dismissible prompt, featured movies, promos, reward bar, rewards
            // scroller, favorites, locate panel, then the push prompt. Each panel is added only
            // when its Show property and its own content flag allow it.
            if (ShowRecommendedMoviesView && RecommendedMoviesViewModel.ShowRecommendedMoviePanel)
            {
                _listViewModels.Add(RecommendedMoviesViewModel);
            }

            if (ShowBulletinView && _bulletinVM.ShowBulletin)
            {
                _listViewModels.Add(BulletinVM);
            }

            if (ShowMCPView)
            {
                _listViewModels.Add(TalvabexPlatinumGradientViewModel);
            }

            if (ShowFailedPaymentView)
            {
                _listViewModels.Add(FailedSubscriptionsPaymentVM);
            }

            if (ShowUpsellSIATView && _upsellSIATViewModel.ShowUpsellSiatPanel)
                _listViewModels.Add(UpsellSIATViewModel);

            if (ShowGoNowView)
                _listViewModels.Add(GoNowViewModel);

            if (ShowWatchListView)
            {
                // Creates the watch list view model on first use and asks it to load before adding
                // it; `LoadDataHelper` may already have done both during the same load.
                if (HomeWatchListViewModel == null)
                {
                    HomeWatchListViewModel = new HomeWatchListViewModel(Scope);
                }
                HomeWatchListViewModel?.LoadWatchList();
                _listViewModels.Add(_homeWatchListViewModel);
            }

            if (DismissiblePushNotificationPromptViewModel.ShowPrompt)
                _listViewModels.Add(DismissiblePushNotificationPromptViewModel);

            if (ShowFeaturedMoviesView)
                _listViewModels.Add(FeaturedMoviesViewModel);

            if (ShowPromoAdView && HomePromoAdViewModel.ShowPromos)
                _listViewModels.Add(HomePromoAdViewModel);

            if (ShowRewardProgressView && RewardProgressBarViewModel.ShowProgressRewards)
                _listViewModels.Add(RewardProgressBarViewModel);

            if (ShowFeaturedRewardsScrollerView && FeaturedRewardsScrollerViewModel.ShowFeaturedRewards)
                _listViewModels.Add(FeaturedRewardsScrollerViewModel);

            if (HomeFavoriteTheatersViewModel.ShowFavorites)
                _listViewModels.Add(HomeFavoriteTheatersViewModel);

            if (ShowLocateSearchTheater)
                _listViewModels.Add(LocateSearchTheatersViewModel);

            // The push prompt panel is appended unconditionally as the last item; its own state
            // controls what it displays.
            _listViewModels.Add(PushNotificationPromptViewModel);
        }

        private void DisplaySecondOrderPanels()
        {
            // Second ordering differs from the first: recommended movies move from the top to
            // after go-now, and featured movies come before the watch list, with go-now placed
            // after the dismissible prompt. Everything else keeps the same relative order and the
            // same conditions.
            if (ShowBulletinView && _bulletinVM.ShowBulletin)
            {
                _listViewModels.Add(BulletinVM);
            }

            if (ShowMCPView)
            {
                _listViewModels.Add(TalvabexPlatinumGradientViewModel);
            }

            if (ShowFailedPaymentView)
            {
                _listViewModels.Add(FailedSubscriptionsPaymentVM);
            }

            if (ShowUpsellSIATView && UpsellSIATViewModel.ShowUpsellSiatPanel)
                _listViewModels.Add(UpsellSIATViewModel);

            if (ShowFeaturedMoviesView)
                _listViewModels.Add(FeaturedMoviesViewModel);

            if (ShowWatchListView)
            {
                if (HomeWatchListViewModel == null)
                {
                    HomeWatchListViewModel = new HomeWatchListViewModel(Scope);
                }
                HomeWatchListViewModel?.LoadWatchList();
                _listViewModels.Add(_homeWatchListViewModel);
            }

            if (DismissiblePushNotificationPromptViewModel.ShowPrompt)
                _listViewModels.Add(DismissiblePushNotificationPromptViewModel);

            if (ShowGoNowView)
                _listViewModels.Add(GoNowViewModel);

            if (ShowRecommendedMoviesView && RecommendedMoviesViewModel.ShowRecommendedMoviePanel)
            {
                _listViewModels.Add(RecommendedMoviesViewModel);
            }
            if (ShowPromoAdView && HomePromoAdViewModel.ShowPromos)
                _listViewModels.Add(HomePromoAdViewModel);

            if (ShowRewardProgressView && RewardProgressBarViewModel.ShowProgressRewards)
                _listViewModels.Add(RewardProgressBarViewModel);

            if (ShowFeaturedRewardsScrollerView && FeaturedRewardsScrollerViewModel.ShowFeaturedRewards)
                _listViewModels.Add(FeaturedRewardsScrollerViewModel);

            if (HomeFavoriteTheatersViewModel.ShowFavorites)
                _listViewModels.Add(HomeFavoriteTheatersViewModel);

            if (ShowLocateSearchTheater)
                _listViewModels.Add(LocateSearchTheatersViewModel);

            _listViewModels.Add(PushNotificationPromptViewModel);
        }

        /// <summary>
        /// Populate the ListData with data from the individual view models
        /// </summary>
        private void PopulateListData()
        {
            try
            {
                // Rebuilds the list in three cases. Offline, only the offline panel is listed.
                // Online with the hot movie panel showing, only that panel is listed. Otherwise
                // one of the two orderings is used. `ListData` is replaced in one batch after
                // removing nulls and loading placeholders.
                this.IsBusy = true;

                _listViewModels.Clear();

                if (IsOnline)
                {
                    if (HotMovieViewModel.ShowHotMoviePanel)
                    {
                        _listViewModels.Add(HotMovieViewModel);
                    }

                    else if (DynamicHomeOrder && !AccountDashboardViewModel.DisplayYourTickets)
                    {
                        // The dynamic ordering is used only when the server enabled it and the
                        // dashboard is not showing tickets.
                        DisplayFirstOrderPanels();
                    }
                    else if (!DynamicHomeOrder || AccountDashboardViewModel.DisplayYourTickets)
                    {
                        // This condition is the exact negation of the previous one, so when the
                        // hot movie panel is hidden exactly one ordering always runs.
                        DisplaySecondOrderPanels();
                    }
                }
                else
                {
                    // `_offlineViewModel` is null when initialization happened online; the null is
                    // removed below, leaving an empty list.
                    _listViewModels.Add(_offlineViewModel);
                }

                ListData.ListItems.Clear();

                // Null entries come from panels that were never created, for example the
                // failed-payment panel, and are dropped before binding.
                _listViewModels.RemoveAll(vm => vm == null);

                RemoveLoadingIndicators(_listViewModels);
                // Adds all panels in one range operation reported as a single `Add` action, rather
                // than one notification per item.
                ListData.ListItems.AddRange(_listViewModels, NotifyCollectionChangedAction.Add);

                if(this.RewardProgressBarViewModel != null)
                {
                    this.RewardProgressBarViewModel.ReadyToAnimate = true;
                }
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }
            finally
            {
                // data has been consolidated.
                // the caller is responsible for raising events to update the UI
                IsBusy = false;
                IsPullRefreshing = false;
            }
        }

        private async Task OnLocationUpdated(LocationUpdatedMessage locationUpdatedMessage)
        {
            try
            {
                // Skips reinitializing the nearby theaters when the message came from this view
                // model's own type. A null message, as sent after a zip code entry, passes the
                // check because the null-conditional yields null. The location display is updated
                // either way.
                if (this.LocateSearchTheatersViewModel != null && locationUpdatedMessage?.CallingContextType != this.GetType())
                {
                    await this.LocateSearchTheatersViewModel.Initialize();
                    // True only on Android with a non-null nearby list;
                    // `RefreshTheatersListOnAndroid` uses it to rebuild that list once.
                    _refreshNearByTheatersListOnAndroid = this.LocateSearchTheatersViewModel.NearbyTheaters != null && Device.RuntimePlatform == Device.Android ? true : false;
                }
                this.HomeLocationDisplayViewModel?.UpdateLocation();
            }
            catch (Exception e)
            {
                MobileApp.Instance?.LogException(e);
            }
        }


        private void OnSelectedTheaterChanged(object sender, SelectedTheaterChangedArgs e)
        {
            // Neither update is awaited; the go-now panel reloads for the newly selected theater
            // in the background.
            this.HomeLocationDisplayViewModel?.UpdateLocation();
            this.GoNowViewModel?.LoadGoNowData();

        }

        private void Instance_LoginStateChanged(object sender, LoginStateChangedArgs e)
        {
            try
            {
                // `LoginChangeUpdateAsync` is started without awaiting, so this catch sees only
                // exceptions thrown before its first await; the async method logs its own
                // failures.
                LoginChangeUpdateAsync();
            }
            catch (Exception exception)
            {
                MobileApp.Instance.LogException(exception);
            }
        }

        private async void OnZipCodeSelected(object r, ZipCodeEntryMessage msg)
        {
            // Runs the location panel's zip code search, then passes a null message so the
            // nearby-theater check in `OnLocationUpdated` passes and that list reloads for the new
            // location.
            this.HomeLocationDisplayViewModel?.SearchByZipCodeCommand.Execute(msg.SelectedZipCode);
            // The nearby theatres here reload as for a new location.
            await OnLocationUpdated(null);
        }

        private async void HomeFavoriteTheatersViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Reacts only to `ShowFavorites` changes: hiding favorites shows and initializes the
            // locate panel, and showing them hides it. The list itself is not rebuilt here, so the
            // change appears in `ListData` at the next `PopulateListData` call.
            if (e.PropertyName == "ShowFavorites")
            {
                if (!this.HomeFavoriteTheatersViewModel.ShowFavorites)
                {
                    this.ShowLocateSearchTheater = true;
                    await LocateSearchTheatersViewModel.Initialize();
                }
                else
                {
                    this.ShowLocateSearchTheater = false;
                }
            }
        }

        private async void OnRewardRedeemed(object r, RewardRedeemedMessage message)
        {
            // `async void` message handler, so exceptions are caught and logged here. The scroller
            // and the progress bar reload because redeeming a reward changes both the available
            // rewards and the point balance.
            try
            {
                // when MyRewards are redeemed, we need to reload the Rewards Scroller :(
                await this.FeaturedRewardsScrollerViewModel?.LoadData();
                // when MyRewards are redeemed, we need to reload the User Points Rewards :(
                // (web side deducts points when redeeming a reward)
                if (this.RewardProgressBarViewModel != null)
                {
                    await this.RewardProgressBarViewModel?.LoadData(Account.Instance.AccountSummary.LoyaltyPoints, true);

                    // Trigger the animation
                    this.RewardProgressBarViewModel.ReadyToAnimate = false;
                    // `ReadyToAnimate` goes false, then after a 100 ms pause back to true, so the
                    // bar sees a fresh transition and replays its animation.
                    await Task.Delay(100);
                    this.RewardProgressBarViewModel.ReadyToAnimate = true;
                }
            }
            catch (Exception e)
            {
                MobileApp.Instance.LogException(e);
            }
        }

        public override void OnAppearing()
        {
            base.OnAppearing();

            if (this.RewardProgressBarViewModel != null)
            {
                // The reward bar's call-to-action is turned back on every time the page appears,
                // in case another screen cleared it.
                this.RewardProgressBarViewModel.ShowCTA = true;
            }
        }

        public void RefreshTheatersListOnAndroid()
        {
            try
            {
                // Android :(
                if (_refreshNearByTheatersListOnAndroid)
                {
                    // Replaces `NearbyTheaters` with a new `ObservableCollection` holding the same
                    // items, then clears the flag so this happens once per location update. It
                    // also raises "TheaterListVisible" and "NearbyTheaters" on this view model.
                    List<TheaterItemViewModel> theatersClone = LocateSearchTheatersViewModel.NearbyTheaters.ToList();
                    LocateSearchTheatersViewModel.NearbyTheaters = new ObservableCollection<TheaterItemViewModel>(theatersClone);
                    _refreshNearByTheatersListOnAndroid = false;

                    RaisePropertyChanged("TheaterListVisible");
                    RaisePropertyChanged("NearbyTheaters");
                }
            }
            catch (Exception e)
            {
                MobileApp.Instance?.LogException(e);
            }
        }

        private void WelcomeToMcpPopUp_BackgroundClicked(object sender, EventArgs e)
        {
            // Tapping outside the popup counts as seen, so it is not offered again.
            Settings.HasShownWelcomeToMCPlatiniumPopUp = true;
        }

        #endregion
        #region Tracing

        /// <summary>
        /// `Conditional("DEBUG")` removes every call to this method from non-DEBUG builds, and the
        /// call's arguments are not evaluated there either.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        private void TraceDebug(string message)
        {
            Tracer.TraceDebug(nameof(HomeViewModel), message);
        }
        #endregion Tracing

        public void GoToTag(string tag)
        {

        }

        public void TrackAnalytics()
        {
            try
            {
                // Records the home screen view, a membership-identified event with the account's
                // analytics type, and a navigation click. Any exception is caught and ignored, so
                // analytics failures never interrupt `Initialize`.
                Analytics.MeasureScreen(AnalyticsScreenNames.Home);

                var parameters = new Dictionary<string, string>();
                parameters.Add(AnalyticsMebershipIdentifiedParams.MembershipStatus, Account.Instance.CustomerAnalyticsType);
                Analytics.MeasureEvent(AnalyticsEventIds.MembershipIdentified,parameters, true);

                this.TrackNavigationClick(AnalyticsScreenNames.Home);
            }
            catch
            {

            }
           
        }

        private async Task RegisterConfirmationGeofence(GeofenceTicketConfirmation confirmation)
        {
            try
            {
                // Without background location permission nothing is monitored or cached. Otherwise
                // the method builds a geofence event from the confirmation and skips it if a
                // region with the same tracking id is already monitored. It then starts or stops
                // monitoring depending on the time window, and caches the event until the window
                // ends.
                if (!await LocationServices.HasBackgroundLocationPermission())
                {
                    return;
                }

                IGeofenceManager geofenceManager = ShinyHost.Resolve<IGeofenceManager>();

                var talvabexGeofence = new TheaterGeofenceEvent
                {
                    EventType = TheaterGeofenceEventType.ArrivedExited,
                    EmailAddress = confirmation.Email,
                    TheaterId = confirmation.Theater.Id,
                    MovieId = confirmation.MovieId,
                    MovieStartDateTime = confirmation.ShowtimeStartTime,
                    ConcessionReadyDateTime = confirmation.ConcessionPickupTime,
                    ShowtimeId = confirmation.ShowtimeId,
                    SnacksInATapPurchase = confirmation.SnacksInATapPurchase,
                    GeoFenceRadiusMeters = MobileApp.Instance.Settings.GeoFenceRadiusMeters,
                    GeofenceShowtimeWindowMinutes = MobileApp.Instance.Settings.GeofenceShowtimeWindowMinutes,
                };
                string geofenceIdentifier = talvabexGeofence.GetTrackingId();

                // Duplicate guard: the tracking id from `GetTrackingId` is also the region
                // identifier, so an already-monitored id is neither monitored again nor cached
                // again.
                if ((await geofenceManager.GetMonitoredGeofenceRegions()).Any(g => g.Identifier == geofenceIdentifier))
                {
                    MobileApp.Instance.TraceInfo("GEOFENCE", "Home VM GeoFence Duplicated, skipping generation", "GeofenceTracer.txt");
                    return;
                }

                // Coordinates come from the selected theater or a favorite theater when its id
                // matches; otherwise they come from a cached event with the same tracking id.
                var theaterItemViewModel = this.GetTheaterItemViewModel(confirmation.Theater.Id);
                if (theaterItemViewModel != null)
                {
                    talvabexGeofence.Latitude = theaterItemViewModel.Latitude;
                    talvabexGeofence.Longitude = theaterItemViewModel.Longitude;
                }
                else
                {
                    // Reads the same "GEOFENCE_EVENTS" collection that is written at the end of
                    // this method.
                    var existingGeofences = this._dataService.GetCache<List<TheaterGeofenceEvent>>("GEOFENCE_EVENTS");
                    if (existingGeofences != null)
                    {
                        TheaterGeofenceEvent existinGeofenceEvent = existingGeofences.FirstOrDefault(geofence => geofence.GetTrackingId() == geofenceIdentifier);
                        if (existinGeofenceEvent != null)
                        {
                            talvabexGeofence.Latitude = existinGeofenceEvent.Latitude;
                            talvabexGeofence.Longitude = existinGeofenceEvent.Longitude;
                        }
                    }
                }
    
                // Both coordinates being zero is treated as no location found, so nothing is
                // monitored or cached.
                if (talvabexGeofence.Latitude == 0 && talvabexGeofence.Longitude == 0)
                {
                    return;
                } 
                var position = new Position(talvabexGeofence.Latitude, talvabexGeofence.Longitude);
                // Radius comes from app settings, the same value stored on the event as
                // `GeoFenceRadiusMeters`.
                var distance = Distance.FromMeters(MobileApp.Instance.Settings.GeoFenceRadiusMeters);

                // The region notifies on both entry and exit and stays registered after its first
                // trigger (`SingleUse` is false).
                var geofenceRegion = new GeofenceRegion(geofenceIdentifier, position, distance)
                {
                    NotifyOnEntry = true,
                    NotifyOnExit = true,
                    SingleUse = false,
                };

                // Request access (if we don't already have access)
                if (await geofenceManager.RequestAccess() == AccessState.Available)
                {
                    // If the event's monitoring window has already ended, any existing monitoring
                    // for this id is stopped instead of started.
                    if (talvabexGeofence.GetEndDateTimeMonitoringWindow() <= DateTime.Now)
                    {
                        await geofenceManager.StopMonitoring(geofenceRegion.Identifier);
                        MobileApp.Instance.TraceInfo("GEOFENCE", $"Stopped monitoring for region {geofenceRegion}.", "GeofenceTracer.txt");
                    }
                    else
                    {
                        await geofenceManager.SmartStartMonitoring(geofenceRegion, talvabexGeofence);
                        MobileApp.Instance.TraceInfo("GEOFENCE", $"Started monitoring for region {geofenceRegion}.", "GeofenceTracer.txt");
                    }
                }
                 
                // The cache lives until showtime start plus the configured window. For example, a
                // 19:00 showtime with a 60-minute window saved at 17:30 gives 2 hours 30 minutes.
                // The event is cached whether or not location access was available.
                var cacheExpirationDate = confirmation.ShowtimeStartTime.AddMinutes(MobileApp.Instance.Settings.GeofenceShowtimeWindowMinutes) - DateTime.Now;
                this._dataService.SaveToCollection<TheaterGeofenceEvent>("GEOFENCE_EVENTS", talvabexGeofence, cacheExpirationDate);
                this._dataService.SaveGeofenceTheaterEvent(geofenceIdentifier, talvabexGeofence, cacheExpirationDate);
                MobileApp.Instance.TraceInfo("GEOFENCE", $"Geofence event saved for identifier {geofenceIdentifier}, event {talvabexGeofence}, expiration {cacheExpirationDate.ToString("G")}", "GeofenceTracer.txt");
            }
            catch (Exception e)
            {
                MobileApp.Instance.LogException(e);
            }
        }

        private BasicTheater GetTheaterItemViewModel(int theaterId)
        {
            // Returns the selected theater when its id matches, otherwise the matching favorite's
            // theater. It returns null when neither matches or the favorites panel or its list is
            // absent.
            if (MobileApp.Instance?.SelectedTheater != null
                && MobileApp.Instance?.SelectedTheater.Id == theaterId)
            {
                return MobileApp.Instance.SelectedTheater;
            }
            else
            {
                return this.HomeFavoriteTheatersViewModel
                ?.FavoriteTheaters
                ?.ToList()
                ?.FirstOrDefault(x => x.Theater.Id == theaterId)
                ?.Theater;
            }
        }
    }
}
