/*
 * Builds the Movie Rewards tab as an ordered list of child view models, each shown as one card,
 * from account status, loyalty data and subscription data. Initialize resolves the shared
 * dashboard, subscription and progress-bar view models from the Autofac scope, registers messenger
 * handlers, and then runs the first LoadData. LoadDataHelper fetches the dashboard, progress bar,
 * loyalty and subscription data, then calls PopulateListData. PopulateListData stops and recreates
 * each card, collects the cards in a staging list and swaps them into ListData on the main thread.
 * Message handlers mark a refresh as needed, and Refresh reloads only when the view model is
 * initialized and not busy.
 */
using Autofac;
using Lanrovo.Mobile.Forms.Enums;
using Lanrovo.Mobile.Forms.Messages;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.Services.Iterable;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using MonkeyCache;
using Plugin.Calendars.Abstractions;
using Plugin.Fingerprint;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;


namespace Lanrovo.Mobile.Forms.ViewModels
{
    public partial class MovieRewardsViewModel : TalvabexViewModel, ITalvabexTabViewModel
    {
        /// <summary>
        /// May be null; every use of it checks for null first.
        /// </summary>
        private readonly IIterable _iterable;
        /// <summary>
        /// Set by the message handlers and cleared by Refresh only after a reload has run, so a
        /// request that arrives while busy stays pending until a later Refresh call finds the view
        /// model idle.
        /// </summary>
        private bool _refreshNeeded;
        private LoyaltyMainMiniViewModel _loyaltyMainMiniViewModel;
        private ForcedPauseViewModel _forcedPauseViewModel;
        private ReactivateMembershipViewModel _reactivateMembershipViewModel;
        private SubscriptionCreditInfoViewModel _creditInfoViewModel;
        private LoyaltyRewardTemplateViewModel _allAvailableRewards;
        private LoyaltyRewardTemplateViewModel _yourRewardsViewModel;
        private MovieRewardsFAQViewModel _faqViewModel;
        private InformationViewModel _informationViewModel;
        private UpgradeBenefitsViewModel _upgradeBenefitsViewModel;
        private FailedSubscriptionPaymentViewModel _failedSubscriptionPaymentViewModel;
        private MovieRewardsPausePendingViewModel _pausePendingViewModel;
        private MovieRewardsPausedViewModel _pausedViewModel;
        private TryAgainViewModel _tryAgainViewModel;
        private BulletinViewModel _customerBulletinViewModel;
        private MovieRewardsTierProgressViewModel _tierProgressViewModel;
        private MovieRewardsTierWelcomeViewModel _tierWelcomeViewModel;
        /// <summary>
        /// Created once in Initialize and added unchanged to the list on every rebuild, unlike the
        /// other cards, which are recreated each time.
        /// </summary>
        private MovieRewardsMYMLauncherViewModel _mymLauncherViewModel;
        private QuickLinksViewModel _quickLinksViewModel;
         /// <summary>
         /// Reentry guard for LoadDataHelper: a second call made while a load is running returns at
         /// once and does not wait for the first load.
         /// </summary>
         private bool _isLoading;

        /// <summary>
        /// Kept false while a load runs and set back to true in LoadDataHelper's finally block.
        /// </summary>
        [ObservableProperty] private bool _showPushNotificationPanel;
        [ObservableProperty] private AccountDashboardViewModel _accountDashboardViewModel;
        /// <summary>
        /// NotifyPropertyChangedFor makes ShowRewardProgressView re-evaluate whenever the progress
        /// bar view model is replaced.
        /// </summary>
        [ObservableProperty] [NotifyPropertyChangedFor(nameof(ShowRewardProgressView))]
        private RewardProgressBarViewModel _rewardProgressBarViewModel;
        [ObservableProperty] private PushNotificationPromptViewModel _pushNotificationPromptViewModel;
        private const string InlineErrorTitle = "Loading Error";
        private const string InlineErrorMsg = "There was an error loading Movie Rewards Data";

        /// <summary>
        /// Uses a lifted comparison, so a null view model gives null &gt; 0, which is false, and
        /// the view stays hidden.
        /// </summary>
        public bool ShowRewardProgressView => RewardProgressBarViewModel?.ProgressRewards.Count > 0;
        /// <summary>
        /// When the account is not MCP-eligible or is already in the MCP tier, this shows only if
        /// IsInMCPRequalify is true; otherwise it is always true. For example, eligible = true and
        /// tier = false gives true, while tier = true with no requalify gives false.
        /// </summary>
        public bool ShowTierProgress => IsMCPEligible == false || IsMCPTier == true ? SubscriptionsMainVM?.IsInMCPRequalify == true : true;
        /// <summary>
        /// True only when IsMCPTier is true and SubscriptionsMainVM reports ShowTierWelcome; a null
        /// SubscriptionsMainVM gives false.
        /// </summary>
        public bool ShowTierWelcome => IsMCPTier == true ? SubscriptionsMainVM?.ShowTierWelcome == true : false;
        public SubscriptionsMainViewModel SubscriptionsMainVM { get; private set; }
        public ICommand RefreshCommand { get; }
        /// <summary>
        /// Used to trigger a manual refresh from the view
        /// </summary>
        public ICommand PullRefreshCommand { get; }
        /// <summary>
        /// Requires an account status and hides the panel for a paused account with no passes.
        /// Otherwise the panel needs passes, a subscription membership or a dashboard retry state.
        /// For example, a paused account with 2 passes passes the pause check through its pass
        /// count and is shown.
        /// </summary>
        public bool ShowCreditsPanel => Account.Instance.CustomerAcctStatus != null
                                        && !(Account.Instance.CustomerAcctStatus.IsPaused && !(_accountDashboardViewModel?.PassesAvailable > 0))
                                        && (_accountDashboardViewModel?.PassesAvailable > 0 || Account.Instance.CustomerAcctStatus.HasSubscriptionMembership || _accountDashboardViewModel.ShowTryAgain);
        /// <summary>
        /// Staging list: PopulateListData adds cards here in display order, and they are copied
        /// into ListData in a single AddRange.
        /// </summary>
        private List<object> _listViewModels = new List<object>();

        public MovieRewardsViewModel(ILifetimeScope scope, IIterable iterable) : base(scope)
        {
            ListData = new ListViewModel();
            _iterable = iterable;
            // RefreshCommand runs the full LoadData, while TryAgainCommand runs ReloadData, which
            // refetches only the sources that are uninitialized or in a retry state.
            RefreshCommand = SetupAsyncCommand(LoadData, false, false, CommandCoordinatorScope.ViewModel);
            PullRefreshCommand = SetupAsyncCommand(PullRefresh, false, true, CommandCoordinatorScope.ViewModel);
            TryAgainCommand = SetupAsyncCommand(ReloadData, false, false, CommandCoordinatorScope.ViewModel);
            Title = "Movie Rewards";
            InAppMessagePageName = "Rewards";
            // Starts busy, so Refresh ignores messages until LoadDataHelper clears IsBusy in its
            // finally block.
            IsBusy = true;
        }

        public override void Stop()
        {
            // Unregisters first, so no message can start a reload while the child view models are
            // being stopped.
            WeakReferenceMessenger.Default.UnregisterAll(this);

            this._loyaltyMainMiniViewModel?.Stop();
            this._forcedPauseViewModel?.Stop();
            this._reactivateMembershipViewModel?.Stop();
            this._creditInfoViewModel?.Stop();
            this._allAvailableRewards?.Stop();
            this._yourRewardsViewModel?.Stop();
            this._faqViewModel?.Stop();
            this._informationViewModel?.Stop();
            this._upgradeBenefitsViewModel?.Stop();
            this._failedSubscriptionPaymentViewModel?.Stop();
            this._pausePendingViewModel?.Stop();
            this._pausedViewModel?.Stop();
            this._tryAgainViewModel?.Stop();
            this._pushNotificationPromptViewModel?.Stop();
            this._customerBulletinViewModel?.Stop();
            this._tierProgressViewModel?.Stop();
            this._tierWelcomeViewModel?.Stop();
            this._quickLinksViewModel?.Stop();
            base.Stop();
        }

        #region Base Overrides
        public override async Task Initialize()
        {
            try
            {
                // Kept false during setup so that Refresh calls triggered by messages do nothing
                // until the first load completes; LoadData below is called directly and is not
                // blocked by this.
                IsInitialized = false;
                this.AccountDashboardViewModel = this.Scope.Resolve<AccountDashboardViewModel>();
                if (this.AccountDashboardViewModel == null)
                {
                    MobileApp.Instance.TraceWarn(nameof(MovieRewardsViewModel), "Could not resolve AccountDashboardViewModel.");
                }
                // Receives TryAgainCommand, so a retry from the loyalty card runs the partial
                // ReloadData.
                _loyaltyMainMiniViewModel = new LoyaltyMainMiniViewModel(this.Scope, TryAgainCommand);
                await (_loyaltyMainMiniViewModel?.Initialize(false) ?? Task.CompletedTask);

                SubscriptionsMainVM = this.Scope.Resolve<SubscriptionsMainViewModel>();
                // The scope can supply an instance that is already initialized, in which case it
                // is not initialized again.
                if (!SubscriptionsMainVM.IsInitialized)
                {
                    await (SubscriptionsMainVM?.Initialize(false) ?? Task.CompletedTask);
                }
                RewardProgressBarViewModel = this.Scope.Resolve<RewardProgressBarViewModel>();
                // Hides the progress bar's call to action on this tab; OnAppearing repeats this
                // each time the page appears.
                RewardProgressBarViewModel.ShowCTA = false;

                _mymLauncherViewModel = new MovieRewardsMYMLauncherViewModel(this.Scope);

                // On a push-notification setting change, reinitializes the prompt before
                // refreshing; every other flag goes straight to the refresh path.
                WeakReferenceMessenger.Default.Register<RefreshMessage>(this, async (r, msg) =>
                {
                    if (msg.RefreshFlag == RefreshFlag.PushNotificationSettingChanged)
                    {
                        if (_pushNotificationPromptViewModel != null)
                        {
                            await _pushNotificationPromptViewModel.Initialize();
                        }
                    }
                    _refreshNeeded = true;
                    await Refresh();
                });

                // Ticket purchases and reward redemptions share the _refreshNeeded and Refresh
                // path, whereas a membership change executes RefreshCommand directly and skips the
                // IsInitialized and IsBusy checks in Refresh.
                WeakReferenceMessenger.Default.Register<RewardRedeemedMessage>(this, OnRewardRedeemed);
                WeakReferenceMessenger.Default.Register<TicketPurchasedMessage>(this, OnTicketPurchased);

                WeakReferenceMessenger.Default.Register<SubscriptionMembershipChangedMessage>(this, OnMembershipChangedComplete);

                // Runs before IsInitialized becomes true, so message-driven refreshes cannot
                // overlap this first load through Refresh.
                await this.LoadData();

                IsInitialized = true;

                if (_iterable != null)
                {
                    await _iterable.TrackMovieRewardsViewedEventAsync();
                }
                // Page tracking runs only after a successful load, because an exception jumps to
                // the catch block.
                TrackTealiumPageEvents();
            }
            catch (Exception ex)
            {
                // After a failure here IsInitialized stays false, so every later Refresh call does
                // nothing; only the commands can reload.
                MobileApp.Instance?.LogException(ex);
            }
        }
        #endregion

        #region OnAppearing, Refresh, Data Loading and Refreshing

        /// <summary>
        /// Uses async void because the messenger callback must return void.
        /// </summary>
        private async void OnTicketPurchased(object r, TicketPurchasedMessage msg)
        {
            _refreshNeeded = true;
            await Refresh();
        }

        private async void OnRewardRedeemed(object r, RewardRedeemedMessage message)
        {
            _refreshNeeded = true;
            await Refresh();
        }

        public async Task Refresh()
        {
            // All three conditions must hold. A request made during a load leaves _refreshNeeded
            // true for the next call, and the flag is reset only after LoadData finishes.
            if (_refreshNeeded && !IsBusy && IsInitialized)
            {
                await LoadData();
                _refreshNeeded = false;
            }
        }

        public void OnMembershipChangedComplete(object r, SubscriptionMembershipChangedMessage msg)
        {
            // Goes through the command, so the command coordinator applies, rather than calling
            // LoadData directly.
            this.RefreshCommand.Execute(null);
        }

        /// <summary>
        /// A manual refresh requested via the view's UI
        /// </summary>
        public async Task PullRefresh()
        {
            try
            {
                await LoadData();

                //For iterable only
                if (_iterable != null)
                {
                    await _iterable.TrackMovieRewardsViewedEventAsync();
                }
            }
            finally
            {
                // Clears the pull indicator even if loading throws; PopulateListData also clears
                // it.
                IsPullRefreshing = false;
            }
        }

        private async Task LoadData()
        {
            // Start the Firebase Trace
            object loadTimeRewardsTabCustomTrace = Performance.StartTrace(FirebasePerformanceCustomTrace.LoadTimeRewardsTab);

            MobileApp.Instance.LeaveBreadcrumb(BreadcrumbLevel.Level5, "MovieRewardsViewModel.LoadData Start");
            await LoadDataHelper(true);
            MobileApp.Instance.LeaveBreadcrumb(BreadcrumbLevel.Level5, "MovieRewardsViewModel.LoadData End");

            // Stop the Firebase Trace
            Performance.StopTrace(loadTimeRewardsTabCustomTrace);
        }

        private async Task ReloadData()
        {
            await LoadDataHelper(false);
        }

        /// <summary>
        /// With shouldLoadAll true every source is refetched. With false, the progress bar loads
        /// only if it is not yet initialized, and the loyalty and subscription data load only if
        /// their ShowTryAgain is set. For example, a retry with only the subscriptions failed
        /// refetches just SubscriptionsMainVM.
        /// </summary>
        private async Task LoadDataHelper(bool shouldLoadAll)
        {
            if (_isLoading)
            {
                return;
            }
            _isLoading = true;
            var sw = Stopwatch.StartNew();
            try
            {
                IsBusy = true;

                ShowPushNotificationPanel = false;
                // Empties the visible list before fetching, so only the loading indicator is shown
                // during the fetch.
                ListData.ListItems.Clear();
                _listViewModels.Clear();

                // During a pull refresh no loading indicator is added to the list.
                if (!IsPullRefreshing)
                {
                    AddLoadingIndicatorToListData();
                }

                // Passes the pull-refresh state through, so the dashboard knows whether the user
                // requested this update.
                await _accountDashboardViewModel.RequestUpdate(IsPullRefreshing);

                // Animation is held off while new points load and re-enabled in the finally block.
                this.RewardProgressBarViewModel.ReadyToAnimate = false;
                // Without an account summary the progress bar keeps whatever data it already has.
                if (Account.Instance.AccountSummary != null)
                {
                    if (shouldLoadAll || !this.RewardProgressBarViewModel.IsInitialized)
                    {
                        await RewardProgressBarViewModel.LoadData(Account.Instance.AccountSummary.LoyaltyPoints);
                    }
                }

                if (shouldLoadAll || _loyaltyMainMiniViewModel.ShowTryAgain)
                {
                    await _loyaltyMainMiniViewModel.GetData();
                }

                if (shouldLoadAll || SubscriptionsMainVM.ShowTryAgain)
                {
                    await SubscriptionsMainVM.GetData();
                }

                sw.Stop();

                await PopulateListData();

            }
            catch (Exception ex)
            {
                // A failure shows an alert only for a logged-in user; otherwise it is silently
                // dropped.
                if (Account.Instance.IsLoggedIn)
                {
                    HandleException(ex, null, false, HandleExceptionType.ShowAlert);
                }
            }
            finally
            {
                IsBusy = false;
                // Raises change notifications for computed properties such as ShowCreditsPanel,
                // ShowTierProgress and ShowTierWelcome, which read shared state and have no
                // notifications of their own.
                RaiseAllPropertiesChanged();
                this.RewardProgressBarViewModel.ReadyToAnimate = true;
                _isLoading = false;
                ShowPushNotificationPanel = true;
            }
        }

        private async Task PopulateListData()
        {
            try
            {
                var sw = Stopwatch.StartNew();
                IsBusy = true;
                // The prompt is recreated on every rebuild and initialized at the end of this
                // method.
                _pushNotificationPromptViewModel?.Stop();
                this.PushNotificationPromptViewModel = new PushNotificationPromptViewModel(this.Scope);
                _listViewModels?.Clear();
                if (_listViewModels == null)
                {
                    _listViewModels = new List<object>();
                }

                CustomerAccountStatus acctStatus = Account.Instance?.CustomerAcctStatus;

                // Cards appear in the order they are added below, starting with the bulletin when
                // one exists.
                if (SubscriptionsMainVM?.CustomerBulletin != null)
                {
                    //Bulletin
                    _customerBulletinViewModel?.Stop();
                    _customerBulletinViewModel = new BulletinViewModel(this.Scope, this.TryAgainCommand);
                    _customerBulletinViewModel.TalvabexBulletin = SubscriptionsMainVM?.CustomerBulletin;
                    _listViewModels.Add(_customerBulletinViewModel);
                }

                if (ShowTierProgress && SubscriptionsMainVM?.CurrentTier != null)
                {
                    _tierProgressViewModel?.Stop();
                    _tierProgressViewModel = new MovieRewardsTierProgressViewModel(this.Scope, SubscriptionsMainVM.CurrentTier);
                    _listViewModels.Add(_tierProgressViewModel);
                }

                if (ShowTierWelcome && !string.IsNullOrEmpty(SubscriptionsMainVM?.CurrentTierWelcomeMessage))
                {
                    _tierWelcomeViewModel?.Stop();
                    _tierWelcomeViewModel = new MovieRewardsTierWelcomeViewModel(this.Scope, SubscriptionsMainVM?.CurrentTierWelcomeMessage);
                    _listViewModels.Add(_tierWelcomeViewModel);
                }

                //Free Pass
                // If has an active courtesy pass we override all of this with the courtesy pass signup messaging
                if (SubscriptionsMainVM?.IsCourtesyActive == true && !string.IsNullOrEmpty(SubscriptionsMainVM.CourtesyActiveMessage))
                {
                    _forcedPauseViewModel?.Stop();
                    _forcedPauseViewModel = new ForcedPauseViewModel(this.Scope, SubscriptionsMainVM, false, true);
                    _listViewModels.Add(_forcedPauseViewModel);
                    this.ListData?.ListItems?.Add(_forcedPauseViewModel);
                }
                // A null account status gives null == true, so the card is skipped.
                if (acctStatus?.HasInvalidPayment == true)
                {
                    //Payment Failed
                    _failedSubscriptionPaymentViewModel?.Stop();
                    _failedSubscriptionPaymentViewModel = new FailedSubscriptionPaymentViewModel(this.Scope);
                    _listViewModels.Add(_failedSubscriptionPaymentViewModel);
                }
                // Requires IsCourtesyActive to be exactly false; a null SubscriptionsMainVM makes
                // the comparison false and hides the card.
                if (acctStatus?.HasPendingPause == true && SubscriptionsMainVM?.IsCourtesyActive == false)
                {
                    //Pause Pending
                    _pausePendingViewModel?.Stop();
                    _pausePendingViewModel = new MovieRewardsPausePendingViewModel(this.Scope, acctStatus, this.SubscriptionsMainVM.ResumeMembershipCommand);
                    _listViewModels.Add(_pausePendingViewModel);
                }
                // Uses the same courtesy rule as the pause-pending card, so both can appear
                // together when a pause is pending and the account is paused.
                if (acctStatus?.IsPaused == true && SubscriptionsMainVM?.IsCourtesyActive == false)
                {
                    //Subscription Paused
                    _pausedViewModel?.Stop();
                    _pausedViewModel = new MovieRewardsPausedViewModel(this.Scope, SubscriptionsMainVM, acctStatus);
                    _listViewModels.Add(_pausedViewModel);
                }

                // Credits
                if (ShowCreditsPanel)
                {
                    //Credits
                    _creditInfoViewModel?.Stop();
                    _creditInfoViewModel = new SubscriptionCreditInfoViewModel(this.Scope, this.SubscriptionsMainVM, this.TryAgainCommand);
                    _listViewModels.Add(_creditInfoViewModel);
                }

                // This card is initialized before it is added; the other cards are added as soon
                // as they are constructed.
                if (acctStatus?.CanReactivate == true)
                {
                    //Reactivate
                    _reactivateMembershipViewModel?.Stop();
                    _reactivateMembershipViewModel = new ReactivateMembershipViewModel(this.Scope, this.SubscriptionsMainVM, this.TryAgainCommand);
                    await _reactivateMembershipViewModel.Initialize();

                    _listViewModels.Add(_reactivateMembershipViewModel);
                }

                // Savings
                if (acctStatus?.HasSubscriptionMembership == true && (SubscriptionsMainVM?.ShowSavingsSection == true))
                {
                    //Savings Information
                    _informationViewModel?.Stop();
                    _informationViewModel = new InformationViewModel(this.Scope, this.SubscriptionsMainVM.CumulativeSavingsHeaderText, this.SubscriptionsMainVM.CumulativeSavingsDetailText);
                    _listViewModels.Add(_informationViewModel);
                }
                else if (SubscriptionsMainVM?.ShowTryAgain == true)
                {
                    _tryAgainViewModel?.Stop();
                    _tryAgainViewModel = new TryAgainViewModel(SubscriptionsMainVM, this.TryAgainCommand, "Your Savings", "Unable to download savings total");
                    _listViewModels.Add(_tryAgainViewModel);
                }

                //Available Rewards
                _allAvailableRewards?.Stop();
                // Featured rewards are always added; the card is built from the shared loyalty
                // view model and its data loaded in LoadDataHelper.
                _allAvailableRewards = new LoyaltyRewardTemplateViewModel(Scope, this._loyaltyMainMiniViewModel, this.TryAgainCommand, LoyaltyRewardType.Featured);
                _listViewModels.Add(_allAvailableRewards);
                //Upgrade Benefits
                if (SubscriptionsMainVM.ShowTryAgain == false && acctStatus?.CanUpgrade == true)
                {
                    _upgradeBenefitsViewModel?.Stop();
                    _upgradeBenefitsViewModel = new UpgradeBenefitsViewModel(this.Scope, this.SubscriptionsMainVM, this.TryAgainCommand);
                    _listViewModels.Add(_upgradeBenefitsViewModel);
                }

                //Your Rewards
                _yourRewardsViewModel?.Stop();
                // Redeemed rewards are always added and use the same loyalty source as the
                // featured list.
                _yourRewardsViewModel = new LoyaltyRewardTemplateViewModel(Scope, this._loyaltyMainMiniViewModel, this.TryAgainCommand, LoyaltyRewardType.Redeemed);
                _listViewModels.Add(_yourRewardsViewModel);

                //MyMovies
                _listViewModels.Add(_mymLauncherViewModel);

                _quickLinksViewModel?.Stop();
                _quickLinksViewModel = new QuickLinksViewModel(this.Scope);
                _listViewModels.Add(_quickLinksViewModel);

                _faqViewModel?.Stop();
                _faqViewModel = new MovieRewardsFAQViewModel(this.Scope);
                _listViewModels.Add(_faqViewModel);

                // this has to be last because it can easily be changed in the
                // push notification settings screen by the user from settings
                if (_pushNotificationPromptViewModel != null)
                {
                    await this._pushNotificationPromptViewModel?.Initialize();
                }

                // Queued to the main thread, this replaces the visible items in one step: it
                // clears them, drops loading indicators from the staged list and adds the rest
                // with an Add notification.
                Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(() =>
                {
                    this.ListData?.ListItems?.Clear();
                    this.RemoveLoadingIndicators(_listViewModels);
                    this.ListData?.ListItems?.AddRange(_listViewModels, NotifyCollectionChangedAction.Add);
                });

                sw.Stop();
            }
            catch (Exception ex)
            {
                HandleException(ex, null, false, HandleExceptionType.ShowAlert);
            }
            finally
            {
                IsBusy = false;
                // Both flags are reset here and again in LoadDataHelper's finally block.
                IsPullRefreshing = false;
            }
        }
        #endregion

        #region Utility Methods
        /// <summary>
        /// Because of Conditional("DEBUG"), calls to this method are removed in builds where DEBUG
        /// is not defined.
        /// </summary>
        [Conditional("DEBUG")]
        private void TraceDebugBanner(string banner)
        {
            new String('*', 80);
            string.Format("**********     {0,-55}**********", banner);
        }

        /// <summary>
        /// Same DEBUG-only rule: in other builds the calls disappear along with their argument
        /// expressions.
        /// </summary>
        [Conditional("DEBUG")]
        private void TraceDebug(string message)
        {
            Tracer.TraceDebug(nameof(MovieRewardsViewModel), message);
        }
        #endregion

        #region TopCardHelper
        /// <summary>
        /// Records the screen view and the navigation click; any exception is swallowed so
        /// analytics cannot break the tab.
        /// </summary>
        public void TrackAnalytics()
        {
            try
            {
                Analytics.MeasureScreen(AnalyticsScreenNames.MovieRewards);
                TrackNavigationClick(AnalyticsScreenNames.MovieRewards);
            }
            catch { }
        }

        public void GoToTag(string tag)
        {
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Resets ShowCTA every time the page appears; the progress bar view model is null until
        /// Initialize has run.
        /// </summary>
        public override void OnAppearing()
        {
            base.OnAppearing();
            if (this.RewardProgressBarViewModel != null)
                this.RewardProgressBarViewModel.ShowCTA = false;
        }

        #endregion
    }
}
