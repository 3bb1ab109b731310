using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using CommunityToolkit.Mvvm.ComponentModel;
using Lanrovo.Mobile.Common;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.Services.Teal;
using Lanrovo.Mobile.Forms.Views;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Plugin.Fingerprint.Abstractions;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    /// <summary>
    /// Base of every view model: state the pages bind to (busy, title, the try-again panel), the
    /// command helpers, alerts and progress, error handling, and navigation over
    /// ITalvabexNavigationService.
    /// </summary>
    public abstract class TalvabexViewModel : ObservableObject, ITalvabexViewModel
    {
        public enum HandleExceptionType
        {
            ShowAlert,
            InLineError
        }

        /// <summary>
        /// Global lets one command of all view models run at a time; ViewModel, one per view model.
        /// </summary>
        public enum CommandCoordinatorScope
        {
            ViewModel,
            Global
        }

        private static readonly HashSet<object> RunningCommandScopes = new HashSet<object>();
        private static readonly object GlobalCommandScope = new object();

        /// <summary>
        /// Set while a command runs, so a command that it runs in turn is not taken for a second tap.
        /// </summary>
        private static readonly System.Threading.AsyncLocal<bool> InCommand = new System.Threading.AsyncLocal<bool>();

        private string _title;
        private bool _isBusy;
        private bool _isInitialized;
        private bool _isPullRefreshing;
        private bool _isVisible = true;
        private bool _showTryAgain;
        private ICommand _tryAgainCommand;
        private string _tryAgainHeaderText = DefaultTryAgainHeaderText;
        private string _tryAgainHelpText = DefaultTryAgainMessageText;

        protected TalvabexViewModel(ILifetimeScope scope)
        {
            Scope = scope;
            Tracer = scope.Resolve<ITalvabexTracer>();
            NavigationService = scope.Resolve<ITalvabexNavigationService>();
        }

        public ILifetimeScope Scope { get; }
        public ITalvabexTracer Tracer { get; }
        public ITalvabexNavigationService NavigationService { get; }
        public static IMobileAnalytics Analytics => MobileApp.Instance.MobileAnalytics;
        public IFirebasePerformance Performance => MobileApp.Instance.FirebasePerformance;

        #region State
        public string Title { get => _title; set => SetProperty(ref _title, value); }
        public bool IsBusy { get => _isBusy; set => SetProperty(ref _isBusy, value); }
        public bool IsInitialized { get => _isInitialized; set => SetProperty(ref _isInitialized, value); }
        public bool IsPullRefreshing { get => _isPullRefreshing; set => SetProperty(ref _isPullRefreshing, value); }
        public bool IsVisible { get => _isVisible; set => SetProperty(ref _isVisible, value); }
        public bool ShowTryAgain { get => _showTryAgain; set => SetProperty(ref _showTryAgain, value); }
        public ICommand TryAgainCommand { get => _tryAgainCommand; set => SetProperty(ref _tryAgainCommand, value); }
        public string TryAgainHeaderText { get => _tryAgainHeaderText; set => SetProperty(ref _tryAgainHeaderText, value); }
        public string TryAgainHelpText { get => _tryAgainHelpText; set => SetProperty(ref _tryAgainHelpText, value); }

        /// <summary>
        /// The last error of a service call, for the page's inline message.
        /// </summary>
        public Exception ServiceCallException { get; set; }

        /// <summary>
        /// The panels of a list page, shown through its template selector.
        /// </summary>
        public ListViewModel ListData { get => _listData; set => SetProperty(ref _listData, value); }
        private ListViewModel _listData;

        public const string DefaultTryAgainHeaderText = "Unable to Connect";
        public const string DefaultTryAgainMessageText = "Make sure you have a valid connection and tap Try Again.";

        public bool InModalNavigation { get; set; }
        public bool ModalNavigationExists => NavigationService.ModalNavigationExists;

        /// <summary>
        /// The page that sent the customer to sign in, and what it needs to open again.
        /// </summary>
        public MustBeLoggedInPages RequestedBy { get; set; }
        public Dictionary<string, string> RequestedByParameters { get; set; }

        /// <summary>
        /// When set, Initialize tracks the page view.
        /// </summary>
        public bool AutoTrackTealiumPageView { get; set; }
        public string InAppMessagePageName { get; set; }
        #endregion


        #region Membership
        /// <summary>
        /// The membership program's name, as the settings give it.
        /// </summary>
        public string ProgramName => MobileApp.Instance.Settings.SubscriptionsProgramName;

        /// <summary>
        /// The name of the customer's program as the app shows it.
        /// </summary>
        public string CustomerProgramDisplayName
        {
            get
            {
                switch (Account.Instance.CustomerAcctStatus.Program)
                {
                    case Lanrovo.Framework.Enums.Customer.Program.Loyalty:
                        return "Movie Fan";
                    case Lanrovo.Framework.Enums.Customer.Program.MovieClubLite:
                    case Lanrovo.Framework.Enums.Customer.Program.Lite:
                        return "Movie Club Lite";
                    case Lanrovo.Framework.Enums.Customer.Program.Gold:
                        return "Movie Club Gold";
                    default:
                        return "Movie Club";
                }
            }
        }

        public string DashProgramDisplayName => CustomerProgramDisplayName + " Member";

        /// <summary>
        /// What keeps the membership's benefits back, or empty.
        /// </summary>
        public string CustomerAccountDashStatus
        {
            get
            {
                var status = Account.Instance.CustomerAcctStatus;
                if (!Account.Instance.IsLoggedIn || status == null)
                    return string.Empty;
                if (status.IsPaused)
                    return "Paused";
                if (status.IsOnHold)
                    return "On Hold";
                if (status.HasInvalidPayment)
                    return "Payment Declined";
                return string.Empty;
            }
        }

        public bool HasStatusDetails => !string.IsNullOrEmpty(CustomerAccountDashStatus);

        /// <summary>
        /// A member of the tiered program; eligible when the settings offer it.
        /// </summary>
        public bool IsMCPTier => Account.Instance.IsInMCP;

        public bool IsMCPEligible => MobileApp.Instance.Settings.EnableMCP && Account.Instance.HasSubscriptionBenefits;
        #endregion

        #region Life cycle
        public virtual Task Initialize()
        {
            IsInitialized = true;
            if (AutoTrackTealiumPageView)
            {
                TrackTealiumPageEvents();
            }
            return Task.CompletedTask;
        }

        public virtual void Stop()
        {
        }

        public virtual void OnAppearing()
        {
        }

        public void RaisePropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "") => OnPropertyChanged(propertyName);

        public void RaiseAllPropertiesChanged() => OnPropertyChanged(string.Empty);
        #endregion

        #region Tracking
        /// <summary>
        /// Whether the web page may track the customer; the privacy manager decides.
        /// </summary>
        public bool IsTrackingAllowed
        {
            get => _isTrackingAllowed;
            set => SetProperty(ref _isTrackingAllowed, value);
        }
        bool _isTrackingAllowed;

        protected async void SetTrackingPermission()
        {
            IsTrackingAllowed = await Scope.Resolve<IDataPrivacyMgr>().IsTrackingAllowed(true);
        }

        public virtual void TrackTealiumPageEvents(Dictionary<string, object> extraData = null)
        {
            TealiumService.TrackViewEventByType(GetType(), extraData);
        }

        public void TrackNavigationClick(string screen, string subScreen = null, string detail = null)
        {
            var path = string.Join(" > ", new[] { screen, subScreen, detail }.Where(p => !string.IsNullOrEmpty(p)));
            Analytics?.MeasureEvent(AnalyticsEventIds.NavigationClick, new Dictionary<string, string> { { "path", path } });
        }
        #endregion

        #region Errors
        /// <summary>
        /// A request that could not reach the service goes to HandleNoConnectivity, any other
        /// error to HandleGenericError. Inline errors show the try-again panel; the others an
        /// alert with the texts the handlers set, closing the page when asked.
        /// </summary>
        public virtual void HandleException(Exception exception, string alertTitle = null, bool shouldClose = false, HandleExceptionType handleExceptionType = HandleExceptionType.ShowAlert)
        {
            IsBusy = false;
            IsPullRefreshing = false;
            DismissProgress();

            if (exception is RestServiceInvocationException)
            {
                HandleNoConnectivity(alertTitle);
            }
            else
            {
                HandleGenericError(exception, alertTitle, shouldClose, handleExceptionType);
            }

            if (handleExceptionType == HandleExceptionType.InLineError)
            {
                ShowTryAgain = true;
                return;
            }

            ShowAlert(alertTitle ?? TryAgainHeaderText, TryAgainHelpText, "OK", shouldClose ? () => Close() : (Action)null);
        }

        protected virtual void HandleNoConnectivity(string alertTitle)
        {
            TryAgainHeaderText = "No Internet Connection";
            TryAgainHelpText = "You appear to be offline. Please check your network connection and try again.";
        }

        protected virtual void HandleGenericError(Exception exception, string alertTitle, bool shouldClose, HandleExceptionType handleExceptionType = HandleExceptionType.ShowAlert)
        {
            MobileApp.Instance.LogException(exception);
            TryAgainHeaderText = "Unable to Connect";
            TryAgainHelpText = exception is RestResourceConflict conflict
                ? conflict.FriendlyMessage.Trim()
                : "Something went wrong. Please try again later.";
        }

        private (Exception Exception, string Title, string Message) _viewModelException;

        /// <summary>
        /// Keeps the last error of the form and logs it; a null exception clears it.
        /// </summary>
        public void SetViewModelException(Exception exception, string title, string message)
        {
            _viewModelException = (exception, title, message);
            if (exception != null)
            {
                MobileApp.Instance.LogException(exception);
            }
        }
        #endregion

        #region Alerts and progress
        private static Page AlertPage => App.Current.MainPage == null ? null : App.Current.NavigationService.ActivePage ?? App.Current.MainPage;

        public void ShowAlert(string title, string message, string buttonConfirmText = "OK", Action action = null)
        {
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                await AlertPage.DisplayAlert(title, message, buttonConfirmText);
                action?.Invoke();
            });
        }

        public void ShowConfirmationAlert(string title, string message, string okText, string cancelText, Action okAction)
        {
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                if (await AlertPage.DisplayAlert(title, message, okText, cancelText))
                {
                    okAction?.Invoke();
                }
            });
        }

        public void ShowProgress() => Scope.ResolveOptional<IProgressIndicator>()?.Show();

        public void ShowProgress(string message) => Scope.ResolveOptional<IProgressIndicator>()?.Show(message);

        public void DismissProgress() => Scope.ResolveOptional<IProgressIndicator>()?.Dismiss();

        public void ShowToast(string message) => Scope.ResolveOptional<IProgressIndicator>()?.ShowToast(message);

        public void ShowPopToast(string message, int timeout)
        {
            MainThread.BeginInvokeOnMainThread(async () => await PopupNavigation.Instance.PushAsync(new TopToastPopupPage(message, timeout)));
        }
        #endregion

        #region Commands
        /// <summary>
        /// A command started by the customer is ignored while another one of its scope runs, so a
        /// double tap does not run it twice; a command that a running command runs goes ahead.
        /// With waitProgress the progress indicator shows while it runs. Errors go to
        /// HandleException.
        /// </summary>
        protected Command SetupAsyncCommand(Func<Task> execute, bool waitProgress = false, bool isUserInitiated = true, CommandCoordinatorScope commandCoordinatorScope = CommandCoordinatorScope.Global)
        {
            return new Command(async () => await RunCommand(execute, waitProgress, isUserInitiated, commandCoordinatorScope));
        }

        protected Command<T> SetupAsyncCommand<T>(Func<T, Task> execute, bool waitProgress = false, bool isUserInitiated = true, CommandCoordinatorScope commandCoordinatorScope = CommandCoordinatorScope.Global)
        {
            return new Command<T>(async parameter => await RunCommand(() => execute(parameter), waitProgress, isUserInitiated, commandCoordinatorScope));
        }

        protected Command SetupCommand(Action execute, bool isUserInitiated = true, CommandCoordinatorScope commandCoordinatorScope = CommandCoordinatorScope.Global)
        {
            return new Command(async () => await RunCommand(() => { execute(); return Task.CompletedTask; }, false, isUserInitiated, commandCoordinatorScope));
        }

        protected Command<T> SetupCommand<T>(Action<T> execute, bool isUserInitiated = true, CommandCoordinatorScope commandCoordinatorScope = CommandCoordinatorScope.Global)
        {
            return new Command<T>(async parameter => await RunCommand(() => { execute(parameter); return Task.CompletedTask; }, false, isUserInitiated, commandCoordinatorScope));
        }

        private async Task RunCommand(Func<Task> execute, bool waitProgress, bool isUserInitiated, CommandCoordinatorScope commandCoordinatorScope)
        {
            var scope = commandCoordinatorScope == CommandCoordinatorScope.Global ? GlobalCommandScope : this;
            isUserInitiated &= !InCommand.Value;
            InCommand.Value = true;
            if (isUserInitiated)
            {
                lock (RunningCommandScopes)
                {
                    if (!RunningCommandScopes.Add(scope))
                        return;
                }
            }

            try
            {
                if (waitProgress)
                    ShowProgress();
                await execute();
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            finally
            {
                if (waitProgress)
                    DismissProgress();
                if (isUserInitiated)
                {
                    lock (RunningCommandScopes)
                        RunningCommandScopes.Remove(scope);
                }
            }
        }

        /// <summary>
        /// Lets the collection be changed off the main thread while a list shows it. The lock is
        /// the collection itself: Xamarin.Forms keeps the context only weakly.
        /// </summary>
        protected void MakeThreadSafe(IEnumerable collection)
        {
            BindingBase.EnableCollectionSynchronization(collection, collection, (items, context, access, writeAccess) =>
            {
                lock (context)
                    access();
            });
        }
        #endregion

        #region Navigation
        public Task Navigate<TViewModel>(bool animated = true) where TViewModel : class, ITalvabexViewModel
            => NavigationService.Navigate<TViewModel>(animated);

        public Task Navigate<TViewModel, TParameter>(TParameter parameter, bool animated = true) where TViewModel : class, ITalvabexViewModel<TParameter>
            => NavigationService.Navigate<TViewModel, TParameter>(parameter, animated);

        public Task Navigate(string unifiedUrl) => NavigationService.Navigate(unifiedUrl);

        public Task NavigateModal<TViewModel>(bool allowClose = true) where TViewModel : class, ITalvabexViewModel
            => NavigationService.NavigateModal<TViewModel>(allowClose);

        public Task NavigateModal<TViewModel, TParameter>(TParameter parameter, bool allowClose = true) where TViewModel : class, ITalvabexViewModel<TParameter>
            => NavigationService.NavigateModal<TViewModel, TParameter>(parameter, allowClose);

        /// <summary>
        /// openMenu wraps the page in a navigation page, as the main page needs.
        /// </summary>
        public Task SetMainPage<TViewModel>(bool openMenu = true) where TViewModel : class, ITalvabexViewModel
            => NavigationService.SetMainPage<TViewModel>(openMenu);

        public Task SetMainPage<TViewModel, TParameter>(TParameter parameter, bool openMenu = true) where TViewModel : class, ITalvabexViewModel<TParameter>
            => NavigationService.SetMainPage<TViewModel, TParameter>(parameter, openMenu);

        public Task<bool> Close() => NavigationService.Close(this);

        public Task<bool> CloseForcefully() => NavigationService.CloseForcefully(this);

        public Task DismissModal() => NavigationService.DismissModal();

        public Task ClearToRoot() => NavigationService.ClearToRoot();

        public Task ClearStack(bool includeRoot = false, bool includeTop = false) => NavigationService.ClearStack(includeRoot, includeTop);

        public void SetActiveTab(MainPageTab tab, string tag = null) => NavigationService.SetActiveTab(tab, tag);

        public Task CloseThenGoToRequestedBy() => Close().ContinueWith(_ => GoToRequestedBy(), TaskScheduler.FromCurrentSynchronizationContext()).Unwrap();

        public async Task DismissModalThenGoToRequestedBy()
        {
            await DismissModal();
            await GoToRequestedBy();
        }

        /// <summary>
        /// Opens the page that sent the customer to sign in, now that the customer has; the
        /// site links for those pages lead there with what they need.
        /// </summary>
        public async Task GoToRequestedBy()
        {
            var parameters = RequestedByParameters ?? new Dictionary<string, string>();
            string Get(string key) => parameters.TryGetValue(key, out var value) ? value : "";
            switch (RequestedBy)
            {
                case MustBeLoggedInPages.ChangeEmail:
                    await NavigateModal<UpdateEmailViewModel>();
                    return;
                case MustBeLoggedInPages.ChangePassword:
                    await NavigateModal<ChangePasswordViewModel>();
                    return;
                case MustBeLoggedInPages.None:
                    return;
                case MustBeLoggedInPages.Subscriptions:
                    SetActiveTab(MainPageTab.Rewards);
                    return;
            }
            var path = RequestedBy switch
            {
                MustBeLoggedInPages.Confirmation => $"/confirmation/{Get("confirmationId")}",
                MustBeLoggedInPages.TicketQRCodeModal => $"/showtime-qrcode?showtimeId={Get("showtimeId")}&showtime={Uri.EscapeDataString(Get("showtime"))}&confirmation={Get("confirmation")}&type={Get("type")}",
                MustBeLoggedInPages.YourAccountProfile => "/account/profile",
                MustBeLoggedInPages.YourAccountPurchases => "/account/purchases",
                MustBeLoggedInPages.YourAccountWatchList => "/account/watchlist",
                MustBeLoggedInPages.ManageYourMembership => "/movie-rewards?managemembership=true",
                MustBeLoggedInPages.OscarsMovieWeek => "/specialevent",
                MustBeLoggedInPages.LoyaltyReward => $"/movie-rewards/loyalty-reward/{Get("rewardId")}",
                MustBeLoggedInPages.Loyalty or MustBeLoggedInPages.MovieRewards => "/movie-rewards",
                _ => "/"
            };
            await Navigate(MobileApp.Instance.AppEnvironment.BaseWebUrl + path);
        }

        /// <summary>
        /// After signing in: a customer the service asks to turn on two-step verification is
        /// offered it; otherwise the sign-in closes and the requesting page opens.
        /// </summary>
        public async Task CheckForMFAAfterSignIn(bool closeWhenDone = true)
        {
            var customer = Account.Instance.Customer;
            if (customer != null && !customer.MFAEnrolled && customer.PromptEnableMfaDuringSignIn && MobileApp.Instance.Settings.EnableMFAEnrollmentAtSignIn)
            {
                await Navigate<MFAEnrollmentViewModel, MFAEnrollmentViewModel.Parameters>(new MFAEnrollmentViewModel.Parameters
                {
                    AgreeToMFACompletionHandler = closeWhenDone ? CloseThenGoToRequestedBy : GoToRequestedBy
                });
            }
            else if (closeWhenDone)
            {
                await CloseThenGoToRequestedBy();
            }
            else
            {
                await GoToRequestedBy();
            }
        }

        /// <summary>
        /// Asks for the fingerprint again when the last check has expired; true when the customer
        /// may go on.
        /// </summary>
        public async Task<bool> ValidatedUser(string title, string reason)
        {
            if (!Account.Instance.ShouldUseBiometrics || !Account.Instance.BiometricVerificationExpired)
                return true;
            var result = await Account.Instance.BiometricVerifyAsync(title, reason);
            return result.Status == FingerprintAuthenticationResultStatus.Succeeded;
        }

        public Task RenewToken() => AuthenticatedServiceClient.RenewToken();

        /// <summary>
        /// Shows a reward: a guest is asked to sign in; a locked reward shows how to unlock it; one
        /// of the customer's own rewards opens what it gives (its code, its link, its ticket, its
        /// hosted game, its shipment or its sweepstakes entry, from the redemption when there is
        /// one); any other reward opens its page, from which it is redeemed.
        /// </summary>
        public async Task ShowCustomerReward(LoyaltyCustomerReward reward, string invokedFrom = "", bool isMyReward = false, LoyaltyRedemption redemption = null)
        {
            if (!Account.Instance.IsLoggedIn)
            {
                ShowAlert("Sign In", "Please sign in or create an account to redeem rewards.");
                return;
            }
            var json = Newtonsoft.Json.JsonConvert.SerializeObject(reward);
            var redemptionJson = redemption == null ? null : Newtonsoft.Json.JsonConvert.SerializeObject(redemption);
            var type = reward.Type;
            if (reward.IsUnlockable && !reward.HasBeenUnlocked && !reward.HasBeenRedeemed)
                await Navigate<LoyaltyUnlockDirectionsViewModel, LoyaltyUnlockDirectionsViewModel.Parameters>(new LoyaltyUnlockDirectionsViewModel.Parameters { Reward = json, InvokedFrom = invokedFrom });
            else if (!isMyReward || !reward.HasBeenRedeemed)
                await Navigate<LoyaltyRedeemViewModel, LoyaltyRedeemViewModel.Parameters>(new LoyaltyRedeemViewModel.Parameters { CustomerReward = json, InvokedFrom = invokedFrom });
            else if (!string.IsNullOrEmpty(reward.OnlineCode))
                await Navigate<LoyaltyOnlineCodeViewModel, LoyaltyOnlineCodeViewModel.Parameters>(new LoyaltyOnlineCodeViewModel.Parameters { Reward = json, InvokedFrom = invokedFrom });
            else if (type == Framework.Enums.Loyalty.RewardType.Link)
                await Navigate<LoyaltyExternalLinkViewModel, LoyaltyExternalLinkViewModel.Parameters>(new LoyaltyExternalLinkViewModel.Parameters { Reward = json, InvokedFrom = invokedFrom });
            else if (type.IsTicketRewardType())
                await Navigate<LoyaltyTicketConfirmViewModel, LoyaltyTicketConfirmViewModel.Parameters>(new LoyaltyTicketConfirmViewModel.Parameters { CustomerReward = json, InvokedFrom = invokedFrom });
            else if (type == Framework.Enums.Loyalty.RewardType.Xtreme && !string.IsNullOrEmpty(reward.LinkUrl))
                await Navigate<LoyaltyHostedRewardConfimViewModel, LoyaltyHostedRewardConfimViewModel.Parameters>(new LoyaltyHostedRewardConfimViewModel.Parameters { CustomerReward = json, InvokedFrom = invokedFrom });
            else if (type == Framework.Enums.Loyalty.RewardType.Shipping)
                await Navigate<LoyaltyShippableConfirmViewModel, LoyaltyShippableConfirmViewModel.Parameters>(new LoyaltyShippableConfirmViewModel.Parameters { CustomerReward = json, Redemption = redemptionJson, InvokedFrom = invokedFrom });
            else if (type == Framework.Enums.Loyalty.RewardType.Sweepstakes)
                await Navigate<LoyaltySweepstakesConfirmViewModel, LoyaltySweepstakesConfirmViewModel.Parameters>(new LoyaltySweepstakesConfirmViewModel.Parameters { CustomerReward = json, Redemption = redemptionJson, InvokedFrom = invokedFrom });
            else
                await Navigate<LoyaltyRedeemViewModel, LoyaltyRedeemViewModel.Parameters>(new LoyaltyRedeemViewModel.Parameters { CustomerReward = json, InvokedFrom = invokedFrom });
        }

        public Task ShowCustomerReward(LoyaltyRewardInfo rewardInfo, string invokedFrom = "", bool isMyReward = false) =>
            ShowCustomerReward(rewardInfo.Reward, invokedFrom, isMyReward);

        public Task ShowCustomerReward(LoyaltyRedemption redemption, string invokedFrom = "", bool isMyReward = true) =>
            ShowCustomerReward(redemption.Reward, invokedFrom, true, redemption);

        /// <summary>
        /// A list's short form of a reward: its full details are loaded first.
        /// </summary>
        public async Task ShowCustomerReward(LoyaltyCustomerRewardMini reward, string invokedFrom = "", bool isMyReward = false)
        {
            if (!Account.Instance.IsLoggedIn)
            {
                ShowAlert("Sign In", "Please sign in or create an account to redeem rewards.");
                return;
            }
            var response = await new LoyaltyClient().GetCustomerLoyaltyReward(Account.Instance.Customer.Id, reward.Id);
            await ShowCustomerReward(response.Data, invokedFrom, isMyReward);
        }

        /// <summary>
        /// Opens the phone's map at a theatre.
        /// </summary>
        public Task OpenExternalMap(string name, double latitude, double longitude) =>
            Map.OpenAsync(new Location(latitude, longitude), new MapLaunchOptions { Name = name, NavigationMode = NavigationMode.Driving });

        /// <summary>
        /// Whether a showtime can still be bought: not sold out and not yet past the cut-off.
        /// </summary>
        public bool IsShowtimeSellable(BasicShowtime showtime) =>
            showtime != null
            && showtime.Status != Lanrovo.Framework.Enums.Showtime.StatusType.SoldOut
            && showtime.StartTime.AddMinutes(MobileApp.Instance.Settings.ShowtimeCutoffMinutes) > DateTime.Now;

        /// <summary>
        /// The web pages' theme parameter, so they match the app.
        /// </summary>
        public string GetThemeQueryParamString() => $"theme={App.Current.SelectedTheme.ToString().ToLowerInvariant()}";

        /// <summary>
        /// The name of the page on top, for analytics.
        /// </summary>
        public string GetCurrentPageName() => NavigationService.ActivePage?.GetType().Name ?? GetType().Name;

        /// <summary>
        /// Measures a tap on a food-and-drink offer.
        /// </summary>
        public void TrackSIATUpsell(string movieTitle, string genre, string source)
        {
            Analytics?.MeasureEvent(AnalyticsEventIds.SIATUpsell, new Dictionary<string, string>
            {
                { "movie_title", movieTitle },
                { "genre", genre },
                { "source", source }
            });
        }

        /// <summary>
        /// The kind of a recommendation, from the text shown with it, for analytics.
        /// </summary>
        protected static string GetRecType(string recommendedItemText) =>
            string.Join("_", (recommendedItemText ?? "").ToLowerInvariant().Split(' ', StringSplitOptions.RemoveEmptyEntries));

        /// <summary>
        /// Shows the loading row at the end of the list while panels load.
        /// </summary>
        protected void AddLoadingIndicatorToListData()
        {
            ListData ??= new ListViewModel();
            if (!ListData.ListItems.OfType<LoadingIndicatorViewModel>().Any())
                ListData.ListItems.Add(new LoadingIndicatorViewModel());
        }

        protected void RemoveLoadingIndicators(IList list)
        {
            foreach (var indicator in ListData?.ListItems.OfType<LoadingIndicatorViewModel>().ToList() ?? new List<LoadingIndicatorViewModel>())
                ListData.ListItems.Remove(indicator);
            foreach (var indicator in list.OfType<LoadingIndicatorViewModel>().ToList())
                list.Remove(indicator);
        }
        #endregion
    }
}
