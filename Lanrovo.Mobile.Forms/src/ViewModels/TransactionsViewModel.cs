/*
 * Shows a customer's orders for one of three filters: all orders, recurring payments or upcoming
 * tickets. Prepare stores the filter and must run before Initialize, which builds the list of
 * transactions saved on this device, loads the first server page and only then marks the view
 * model initialized. Each load fetches a page from the server, turns it into transaction view
 * models and, for the All filter, blends in device transactions the server has not returned. It
 * then appends date groups to the future and past collections. Paging state lives in _skipCount
 * and _hasLoadedAllData, and messenger events, login changes and the retry command all reload
 * through the same helper.
 */
using Lanrovo.Mobile.Common;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.Messages;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.Services.Teal;
using Lanrovo.Mobile.Forms.Utilities;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Autofac;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public partial class TransactionsViewModel: TalvabexViewModel<TransactionsViewModel.Parameters>
    {
        #region Delegates

        /// <summary>
        /// Navigation parameter handed to Prepare; its filter decides the title, analytics screen,
        /// server call and empty-view text.
        /// </summary>
        public class Parameters
        {
            #region Properties

            public DisplayFilter DisplayFilter { get; set; }

            #endregion
        }

        /// <summary>
        /// Selects both what is fetched and how the list is built: All merges device transactions
        /// into paged server history, Recurring pages subscriptions only, and UpcomingTickets loads
        /// a single unpaged list.
        /// </summary>
        public enum DisplayFilter
        {
            All = 0,
            Recurring = 1,
            UpcomingTickets = 2,
        }
        #endregion

        #region Constructors

        /// <summary>
        /// The device lists start empty so that HasAnyDeviceTransactions and the error handlers
        /// give false rather than fail if a load runs before Initialize. Stop unregisters every
        /// message registered here.
        /// </summary>
        public TransactionsViewModel(ILifetimeScope scope) : base(scope)
        {
            _originalDeviceTransactions = new List<TransactionViewModel>();
            _unmergedDeviceTransactions = new List<TransactionViewModel>();
            _blendedTransactions = new List<TransactionViewModel>();

            FutureGroupedTransactions = new ObservableRangeCollection<GroupedTransactionsViewModel>();
            // Each grouped collection is passed to MakeThreadSafe as soon as it is created;
            // CreatedGroupedTransactions does the same when it replaces the future collection.
            MakeThreadSafe(FutureGroupedTransactions);

            PastGroupedTransactions = new ObservableRangeCollection<GroupedTransactionsViewModel>();
            MakeThreadSafe(PastGroupedTransactions);
            // Starts with paging enabled; each load afterwards sets it to 4 again or to -1 once no
            // more pages remain.
            _remainingItemsThreshold = REMAINING_ITEMS_THRESHOLD;

            // Retry goes through ReloadData, which keeps _skipCount, so a failed later page is
            // requested again at the same offset; a failed first page still has offset 0 and is
            // reloaded from scratch.
            TryAgainCommand = SetupAsyncCommand(ReloadData);

            WeakReferenceMessenger.Default.Register<TicketRefundMessage>(this, OnTicketRefund);
            WeakReferenceMessenger.Default.Register<AppLifeCycleEventMessage>(this, OnAppLifeCycleEvent);
            WeakReferenceMessenger.Default.Register<TicketPurchasedMessage>(this, OnPurchase);
            WeakReferenceMessenger.Default.Register<ClosePageMessage>(this, OnClosePageMessage);
        }

        /// <summary>
        /// A new purchase reloads from the first page so the new order appears in its date group.
        /// </summary>
        async void OnPurchase(object r, TicketPurchasedMessage msg) => await Refresh();

        /// <summary>
        /// Only a resume that follows a refund attempt reloads; any other life-cycle event, or a
        /// resume with no pending refund, does nothing.
        /// </summary>
        async void OnAppLifeCycleEvent(object reciepient, AppLifeCycleEventMessage msg)
        {
            if (msg.EventThatHappened == AppLifeCycleEvent.OnResume && TriedToRefund)
            {
                await Refresh();
            }
        }

        /// <summary>
        /// Set by OnTicketRefund and cleared by Refresh, so at most one reload follows each refund
        /// attempt.
        /// </summary>
        public bool TriedToRefund { get; private set; }

        #endregion
        #region Properties
        /// <summary>
        /// Computed from the collection each time it is read; the view is told to read it again
        /// through RaiseAllPropertiesChanged after each load.
        /// </summary>
        public bool ShowUpcomingOrders
        {
            get
            {
                return FutureGroupedTransactions.Count > 0;
            }
        }

        public bool ShowPastOrders
        {
            get
            {
                return PastGroupedTransactions.Count > 0;
            }
        }

        public bool HasTransactions
        {
            // True when either collection holds at least one group, including groups appended by
            // earlier pages.
            get { return ShowUpcomingOrders || ShowPastOrders; }
        }

        /// <summary>
        /// The RelayCommand generator exposes this as RegisterCommand; it and SignInCommand are
        /// offered to signed-out users.
        /// </summary>
        [RelayCommand]
        public async Task Register() => await this.Navigate<RegisterViewModel>(true);

        [RelayCommand]
        public async Task SignIn() => await this.Navigate<SignInViewModel>(true);


        /// <summary>
        /// Example: with UpcomingTickets while signed out the text reads "No upcoming tickets were
        /// found for this account." followed by the sign-in hint; with All while signed in it is
        /// only "No recent transactions were found for this account."
        /// </summary>
        public string EmptyViewMessage
        {
            get
            {
                string displayFilterString = string.Empty;
                switch (_displayFilter)
                {
                    case DisplayFilter.All:
                        displayFilterString = "recent transactions";
                        break;
                    case DisplayFilter.Recurring:
                        displayFilterString = "recurring payments";
                        break;
                    case DisplayFilter.UpcomingTickets:
                        displayFilterString = "upcoming tickets";
                        break;
                }

                string message = $"No {displayFilterString} were found for this account.";
                if (ShouldShowSignedOutViews)
                {
                    message += " If you have upcoming tickets purchased using another device, sign in or create an account to view them here.";
                }

                return message;
            }
        }

        /// <summary>
        /// The signed-out prompts apply only to the upcoming tickets filter, since the other
        /// filters page server history by customer.
        /// </summary>
        public bool ShouldShowSignedOutViews
        {
            get
            {
                return !Account.Instance.IsLoggedIn &&
                              _displayFilter == DisplayFilter.UpcomingTickets;
            }
        }

        /// <summary>
        /// Signed out, upcoming tickets, and at least one group shown: the hint appears alongside
        /// tickets rather than in the empty view.
        /// </summary>
        public bool ShouldShowSignedOutViewsTickets
        {
            get
            {
                return ShouldShowSignedOutViews && HasTransactions;
            }
        }

        /// <summary>
        /// Reads the full device list, not the unmerged remainder, so it stays true after every
        /// device transaction has been matched to server data. Recurring gives false, so errors for
        /// that filter always offer a retry.
        /// </summary>
        private bool HasAnyDeviceTransactions
        {
            get
            {
                switch (_displayFilter)
                {
                    case DisplayFilter.All:
                    case DisplayFilter.UpcomingTickets:
                        // Both filters count device items; for UpcomingTickets they are never
                        // merged and are shown only as a fallback when the first load fails.
                        return _originalDeviceTransactions.Any();

                    case DisplayFilter.Recurring:
                        return false;

                    default:
                        return false;
                }
            }
        }

        #endregion

        #region Data

        /// <summary>
        /// The ObservableProperty generator turns these fields into notifying properties such as
        /// HasNoTransactions and ShowTransactions.
        /// </summary>
        [ObservableProperty]
        private bool _hasNoTransactions;

        [ObservableProperty]
        private bool _showTransactions;

        [ObservableProperty]
        private ObservableRangeCollection<GroupedTransactionsViewModel> _futureGroupedTransactions;

        [ObservableProperty]
        private ObservableRangeCollection<GroupedTransactionsViewModel> _pastGroupedTransactions;

        /// <summary>
        /// Set to -1 when all data is loaded or a load fails, which the trace output calls
        /// disabling paging, and to 4 otherwise.
        /// </summary>
        [ObservableProperty]
        private int _remainingItemsThreshold;

        /// <summary>
        /// Page size asked of the server; a response with fewer items than this is taken as the
        /// last page.
        /// </summary>
        private const int TAKE_COUNT = 25;
        private const int REMAINING_ITEMS_THRESHOLD = 4;

        /// <summary>
        /// Count of server confirmations already received, used as the skip offset of the next
        /// request; 0 means the next load is the first page and clears the collections.
        /// </summary>
        int _skipCount;
        bool _hasLoadedAllData;

        /// <summary>
        /// Every device transaction, built once in Initialize and sorted by CompareItemDate; it is
        /// never changed after that and is copied at each first-page load.
        /// </summary>
        private List<TransactionViewModel> _originalDeviceTransactions;
        /// <summary>
        /// Device transactions not yet matched to a server confirmation or inserted into a page;
        /// MergeDeviceTransactions shrinks it page by page.
        /// </summary>
        private List<TransactionViewModel> _unmergedDeviceTransactions;
        private List<TransactionViewModel> _blendedTransactions;

        private DisplayFilter _displayFilter;

        #endregion

        #region Methods

        /// <summary>
        /// Ignored until Initialize has finished its first load, so a paging request cannot run
        /// alongside the initial load.
        /// </summary>
        [RelayCommand]
        private async Task LoadMoreData()
        {
            if (!IsInitialized)
            {
                return;
            }

            Tracer.TraceDebug(nameof(TransactionsViewModel), nameof(LoadMoreData));
            await LoadDataHelper();
        }

        /// <summary>
        /// Stores the filter that Initialize and every later load read, sets the page title and
        /// records the analytics screen view.
        /// </summary>
        public override void Prepare(Parameters parameter)
        {
            _displayFilter = parameter.DisplayFilter;
            switch (_displayFilter)
            {
                case DisplayFilter.All:
                    Title = "All Orders";
                    break;
                case DisplayFilter.Recurring:
                    Title = "Recurring Payments";
                    break;
                case DisplayFilter.UpcomingTickets:
                    Title = "Upcoming Tickets";
                    break;
            }

            MeasureAnalyticsScreen();
        }

        /// <summary>
        /// Builds the device list from saved confirmations: a ticket confirmation with two
        /// showtimes gives two entries, each concession confirmation gives one. The list is sorted
        /// and copied to the unmerged list before the first load, and IsInitialized is set only
        /// after that load, enabling LoadMoreData.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();

            Account.Instance.LoginStateChanged += OnLoginStateChanged;

            // convert confirmations to transactions and append
            var ticketConfirmations = Account.Instance.GetLocalTicketConfirmations(true);
            var concessionConfirmations = Account.Instance.GetLocalConcessionsConfirmations(true);
            var ticketTransactions = new List<TicketConfirmationMini>();
            foreach (TicketConfirmation tran in ticketConfirmations)
            {
                ticketTransactions.Add(tran.ToTicketConfirmationMini());
            }

            var concessionTransactionMinis = new List<ConcessionConfirmationMini>();
            foreach (ConcessionConfirmation tran in concessionConfirmations)
            {
                concessionTransactionMinis.Add(tran.ToMiniConcessionConfirmation());
            }

            concessionConfirmations = null;
            _originalDeviceTransactions = new List<TransactionViewModel>();

            foreach (TicketConfirmationMini tran in ticketTransactions)
            {
                foreach (ConfirmationShowtimeMini st in tran.ShowtimeMinis)
                {
                    _originalDeviceTransactions.Add(new TicketMiniTransactionViewModel(Scope, tran, st, _displayFilter));
                }
            }

            foreach (ConcessionConfirmationMini tran in concessionTransactionMinis)
            {
                _originalDeviceTransactions.Add(new SIATTransactionViewModel(Scope, tran, _displayFilter));
            }

            // The merge step relies on this order, taking device items from the front until one
            // sorts after the last server item.
            _originalDeviceTransactions.Sort(TransactionViewModel.CompareItemDate);
            _unmergedDeviceTransactions = new List<TransactionViewModel>(_originalDeviceTransactions);

            await LoadData();
            IsInitialized = true;
        }

        /// <summary>
        /// Detaches the login handler and every messenger registration so the released page no
        /// longer reloads.
        /// </summary>
        public override void Stop()
        {
            Account.Instance.LoginStateChanged -= OnLoginStateChanged;

            WeakReferenceMessenger.Default.UnregisterAll(this);

            base.Stop();
        }

        /// <summary>
        /// A login change reloads from the first page, because the server history belongs to the
        /// signed-in customer.
        /// </summary>
        private async void OnLoginStateChanged(object sender, LoginStateChangedArgs e)
        {
            await LoadData();
            RaiseAllPropertiesChanged();
        }

        private async Task LoadData()
        {
            // Starts from the first page, which clears the grouped collections.
            _skipCount = 0;
            await LoadDataHelper();
        }

        /// <summary>
        /// Resumes at the current offset instead of resetting it; used by the try-again command.
        /// </summary>
        private async Task ReloadData() => await LoadDataHelper();

        /// <summary>
        /// Shared load path for the first page, later pages and retries. It fetches by filter,
        /// updates the paging flags and offset, merges device items for All and appends groups. On
        /// failure it stops paging and falls back to device transactions, and it always clears the
        /// busy state and raises property changes at the end.
        /// </summary>
        private async Task LoadDataHelper()
        {
            IsBusy = true;
            ShowTryAgain = false;
            ShowProgress();

            try
            {
                // Clearing happens here rather than in LoadData so a retry of a failed first page
                // also starts from empty collections.
                if (_skipCount == 0)
                {
                    // The first page starts the lists anew, with every device transaction to merge.
                    FutureGroupedTransactions.Clear();
                    PastGroupedTransactions.Clear();
                    // Restores every device transaction for merging, since earlier pages may have
                    // consumed some.
                    _unmergedDeviceTransactions = new List<TransactionViewModel>(_originalDeviceTransactions);
                }

                CustomerClient client = new CustomerClient();
                List<TransactionViewModel> transactions = null;
                switch (_displayFilter)
                {
                    case DisplayFilter.All:
                        var purchaseResponse = await client.PurchaseHistoryMini(Account.Instance.Customer.Id, _skipCount, TAKE_COUNT);
                        // Example: 10 tickets, 5 subscriptions and 12 concessions make 27, not
                        // below 25, so more pages follow and _skipCount goes from 0 to 27. The
                        // count is of confirmations, not rows, since a ticket confirmation can
                        // yield several rows.
                        _hasLoadedAllData = (purchaseResponse.Data.TicketConfirmationMinis.Count +
                                             purchaseResponse.Data.SubscriptionConfirmationMinis.Count +
                                             purchaseResponse.Data.ConcessionConfirmationMinis.Count) < TAKE_COUNT;

                        _skipCount += (purchaseResponse.Data.TicketConfirmationMinis.Count +
                                       purchaseResponse.Data.SubscriptionConfirmationMinis.Count +
                                       purchaseResponse.Data.ConcessionConfirmationMinis.Count);

                        transactions = BuildViewModels(purchaseResponse.Data);
                        break;

                    case DisplayFilter.Recurring:
                        var recurringResponse = await client.GetRecurringPaymentsMini(Account.Instance.Customer.Id, _skipCount, TAKE_COUNT);
                        // Recurring paging works like All but counts only the subscription list.
                        _hasLoadedAllData = recurringResponse.Data.Count < TAKE_COUNT;

                        _skipCount += recurringResponse.Data.Count;
                        transactions = BuildViewModels(recurringResponse.Data);
                        break;

                    case DisplayFilter.UpcomingTickets:
                        var ticketMinisResponse = await Account.Instance.GetUpcomingTickets(true);
                        // The whole list comes at once, so _skipCount stays 0 and every load of
                        // this filter clears and rebuilds the collections.
                        _hasLoadedAllData = true; // cached; ignore paging
                        transactions = BuildViewModels(ticketMinisResponse);
                        break;
                }

                if (_hasLoadedAllData)
                {
                    Tracer.TraceDebug(nameof(TransactionsViewModel), $"{nameof(LoadDataHelper)}: disabling paging because all data has been loaded");
                    // No more pages exist, so the threshold is set to -1 and LoadMoreData is no
                    // longer requested.
                    RemainingItemsThreshold = -1;
                }
                else
                {
                    RemainingItemsThreshold = REMAINING_ITEMS_THRESHOLD;
                }

                // Only the All filter merges device transactions into the server page; the other
                // filters show server data alone.
                switch (_displayFilter)
                {
                    case DisplayFilter.All:
                        MergeDeviceTransactions(transactions);
                        break;

                    case DisplayFilter.Recurring:
                    case DisplayFilter.UpcomingTickets:
                        break;
                }

                // Groups are added to the existing collections rather than replacing them, so each
                // loaded page adds its groups after the ones already shown. Loading the first page
                // clears both collections first.
                CreatedGroupedTransactions(transactions);

                // Counts include groups from earlier pages, so the empty message shows only when
                // nothing at all has been loaded.
                HasNoTransactions = !HasTransactions;
                // Set alongside HasNoTransactions so exactly one of the list and the empty view is
                // shown after a successful load.
                ShowTransactions = HasTransactions;
            }
            catch (Exception e)
            {
                // Paging stops after any failure; the try-again command is the way to resume.
                RemainingItemsThreshold = -1;
                HandleException(e, "Failed to load transactions");
                // Keeps the list visible when device transactions exist, since those can still be
                // shown without the server: with no page loaded, they are shown on their own.
                ShowTryAgain = !HasAnyDeviceTransactions;
                // Only on the first page are device items shown on their own; on a later page the
                // groups already shown stay as they are. The unmerged list here is the full copy
                // made when the first page began.
                if (_skipCount == 0 && HasAnyDeviceTransactions)
                {
                    CreatedGroupedTransactions(_unmergedDeviceTransactions);
                }
                // With device transactions the list stays visible beneath the inline error;
                // otherwise only the try-again view shows.
                ShowTransactions = HasAnyDeviceTransactions;
            }
            finally
            {
                IsBusy = false;
                DismissProgress();
                // Refreshes the computed properties such as HasTransactions and EmptyViewMessage,
                // which have no notifications of their own.
                RaiseAllPropertiesChanged();
                RaisePropertyChanged(nameof(ShouldShowSignedOutViews));
                RaisePropertyChanged(nameof(ShouldShowSignedOutViewsTickets));
            }
        }

        /// <summary>
        /// Splits the items into upcoming and past, then groups consecutive items sharing a
        /// calendar day, so the input must already be sorted by date. Groups are appended to the
        /// existing collections, and each call opens fresh groups even when the last group already
        /// shown has the same date.
        /// </summary>
        private void CreatedGroupedTransactions(List<TransactionViewModel> combinedTransactions)
        {
            var compareDate = DateTime.Today;
            var todayDate = compareDate.Date;
            // The 1 Jan 1900 start makes the first item, unless dated that day, open a new group;
            // the two placeholder groups are never added to a collection.
            var lastDate = new DateTime(1900, 1, 1);

            var groupedFutureTransaction = new GroupedTransactionsViewModel(Scope, lastDate);
            var groupedPastTransaction = new GroupedTransactionsViewModel(Scope, lastDate);

            // check for any orders that are past the date of today... and put them
            // onto the past transactions 
            List<TransactionViewModel> todayAndFutureTransactions =
                combinedTransactions.FindAll(x => x.ItemDate.Date >= todayDate && x.IsRefund == false);

            List<TransactionViewModel> pastTransactions =
                combinedTransactions.FindAll(x => x.ItemDate < todayDate || x.IsRefund == true);

            // group upcoming transaction groups
            foreach (var tran in todayAndFutureTransactions)
            {
                // A change of calendar day starts a new group, which is added to the collection at
                // once and then filled by the items that follow on the same day.
                if (lastDate.Date != tran.ItemDate.Date)
                {
                    lastDate = tran.ItemDate;
                    groupedFutureTransaction = new GroupedTransactionsViewModel(Scope, lastDate);
                    groupedFutureTransaction.GrpTransactions.Add(tran);
                    FutureGroupedTransactions.Add(groupedFutureTransaction);
                }
                else
                {
                    groupedFutureTransaction.GrpTransactions.Add(tran);
                }
            }

            // group past transaction groups
            lastDate = new DateTime(1900, 1, 1);
            foreach (var tran in pastTransactions)
            {
                if (lastDate.Date != tran.ItemDate.Date)
                {
                    lastDate = tran.ItemDate;
                    groupedPastTransaction = new GroupedTransactionsViewModel(Scope, lastDate);
                    groupedPastTransaction.GrpTransactions.Add(tran);
                    PastGroupedTransactions.Add(groupedPastTransaction);
                }
                else
                {
                    groupedPastTransaction.GrpTransactions.Add(tran);
                }
            }

            // sort the upcoming groups
            if (FutureGroupedTransactions.Count > 1)
            {
                List<GroupedTransactionsViewModel> upcomingSorting = FutureGroupedTransactions.ToList<GroupedTransactionsViewModel>();
                upcomingSorting.Sort(GroupedTransactionsViewModel.CompareGroupDate);

                FutureGroupedTransactions = new ObservableRangeCollection<GroupedTransactionsViewModel>(upcomingSorting);
                MakeThreadSafe(FutureGroupedTransactions);
            }
        }

        /// <summary>
        /// Whatever type the caller passes, errors are shown inline through the try-again view
        /// instead of as an alert.
        /// </summary>
        public override void HandleException(Exception exception, string alertTitle = null, bool shouldClose = false, HandleExceptionType handleExceptionType = HandleExceptionType.ShowAlert)
        {
            base.HandleException(exception, alertTitle, shouldClose, HandleExceptionType.InLineError);
        }

        /// <summary>
        /// Offline: the help text says that only transactions from this device can be shown.
        /// </summary>
        protected override void HandleNoConnectivity(string alertTitle)
        {
            SetTryAgainHeaderText("No Internet Connection");
            TryAgainHelpText = "You appear to be offline, and only transactions from this device can be displayed. Please check your network connection and try again.";
        }

        /// <summary>
        /// Any other failure is logged, and texts like the offline case are set.
        /// </summary>
        protected override void HandleGenericError(Exception exception, string alertTitle, bool shouldClose, HandleExceptionType handleExceptionType = HandleExceptionType.ShowAlert)
        {
            MobileApp.Instance.LogException(exception);
            SetTryAgainHeaderText("Unable to Connect");
            TryAgainHelpText = "We were unable to download your transaction history, and only transactions from this device can be displayed.";
        }

        /// <summary>
        /// The header is blanked when device transactions exist, because the list is still shown
        /// and only the help text is needed.
        /// </summary>
        private void SetTryAgainHeaderText(string headerText)
        {
            TryAgainHeaderText = HasAnyDeviceTransactions ? string.Empty : headerText;
        }

        /// <summary>
        /// Converts a purchase history page into one sorted list. Ticket confirmations give one row
        /// per showtime, while concessions and subscriptions give one row each. Example: two ticket
        /// confirmations with the same number, the first with two showtimes, give two rows, and the
        /// second is discarded and logged.
        /// </summary>
        private List<TransactionViewModel> BuildViewModels(Lanrovo.Web.Umbraco.Mobile.ApiModels.PurchaseHistoryMini data)
        {
            var ticketViewModels = new List<TransactionViewModel>();
            foreach (TicketConfirmationMini tran in data.TicketConfirmationMinis)
            {
                // Duplicates are checked only against rows already built in this call, so a
                // confirmation repeated on a later page is not caught here.
                if (!ticketViewModels.Any(x => x.ConfirmationNumber == tran.Confirmation)) // ignore duplicate confirmations
                {
                    foreach (ConfirmationShowtimeMini st in tran.ShowtimeMinis)
                    {
                        ticketViewModels.Add(new TicketMiniTransactionViewModel(Scope, tran, st, _displayFilter));
                    }
                }
                else
                {
                    Tracer.TraceDebug(nameof(TransactionsViewModel), $"{nameof(BuildViewModels)}: duplicate confirmation {tran.Confirmation} discarded.");
                }
            }

            IEnumerable<TransactionViewModel> siatViewModels = from sc in data.ConcessionConfirmationMinis
                                 select new SIATTransactionViewModel(Scope, sc, _displayFilter);

            IEnumerable<TransactionViewModel> subscriptionViewModels = from sc in data.SubscriptionConfirmationMinis
                                         select new SubscriptionTransactionViewModel(Scope, sc);

            Tracer.TraceDebug(nameof(TransactionsViewModel), $"{nameof(BuildViewModels)}: tickets={(ticketViewModels != null ? ticketViewModels.Count() : 0)}, SIAT={(siatViewModels != null ? siatViewModels.Count() : 0)} subscriptions={(subscriptionViewModels != null ? subscriptionViewModels.Count() : 0)}");
            // The LINQ queries run when Count or ToList enumerates them, so the logged counts each
            // enumerate the queries.
            var siatSubscriptionViewModels = siatViewModels.Concat(subscriptionViewModels).ToList();
            var result = ticketViewModels.Concat(siatSubscriptionViewModels).ToList();
            result.Sort(TransactionViewModel.CompareItemDate);

            return result;
        }

        /// <summary>
        /// Same as the purchase history overload, without subscriptions.
        /// </summary>
        private List<TransactionViewModel> BuildViewModels(MyConfirmatonMinisResponse data)
        {
            var ticketViewModels = new List<TransactionViewModel>();
            foreach (TicketConfirmationMini tran in data.TicketConfirmationMinis)
            {
                if (!ticketViewModels.Any(x => x.ConfirmationNumber == tran.Confirmation)) // ignore duplicate confirmations
                {
                    foreach (ConfirmationShowtimeMini st in tran.ShowtimeMinis)
                    {
                        ticketViewModels.Add(new TicketMiniTransactionViewModel(Scope, tran, st, _displayFilter));
                    }
                }
                else
                {
                    Tracer.TraceDebug(nameof(TransactionsViewModel), $"{nameof(BuildViewModels)}: duplicate confirmation {tran.Confirmation} discarded.");
                }
            }

            IEnumerable<TransactionViewModel> siatViewModels = from sc in data.ConcessionConfirmationMinis
                                 select new SIATTransactionViewModel(Scope, sc, _displayFilter);

            Tracer.TraceDebug(nameof(TransactionsViewModel), $"{nameof(BuildViewModels)}: tickets={(ticketViewModels != null ? ticketViewModels.Count() : 0)}, SIAT={(siatViewModels != null ? siatViewModels.Count() : 0)}");
            var result = ticketViewModels.Concat(siatViewModels).ToList();
            result.Sort(TransactionViewModel.CompareItemDate);

            return result;
        }

        /// <summary>
        /// Recurring payments: one row per subscription confirmation, sorted by CompareItemDate.
        /// </summary>
        private List<TransactionViewModel> BuildViewModels(List<SubscriptionConfirmationMini> data)
        {
            IEnumerable<TransactionViewModel> subscriptionViewModels = from sc in data
                      select new SubscriptionTransactionViewModel(Scope, sc);

            Tracer.TraceDebug(nameof(TransactionsViewModel), $"{nameof(BuildViewModels)}: subscriptions={subscriptionViewModels.Count()}");
            var result = subscriptionViewModels.ToList();
            result.Sort(TransactionViewModel.CompareItemDate);

            return result;
        }

        /// <summary>
        /// Upcoming tickets: one row per showtime, skipping repeated confirmation numbers, sorted
        /// by CompareItemDate.
        /// </summary>
        private List<TransactionViewModel> BuildViewModels(List<TicketConfirmationMini> data)
        {
            var ticketViewModels = new List<TransactionViewModel>();
            foreach (TicketConfirmationMini tran in data)
            {
                if (!ticketViewModels.Any(x => x.ConfirmationNumber == tran.Confirmation)) // ignore duplicate confirmations
                {
                    foreach (ConfirmationShowtimeMini st in tran.ShowtimeMinis)
                    {
                        ticketViewModels.Add(new TicketMiniTransactionViewModel(Scope, tran, st, _displayFilter));
                    }
                }
                else
                {
                    Tracer.TraceDebug(nameof(TransactionsViewModel), $"{nameof(BuildViewModels)}: duplicate confirmation {tran.Confirmation} discarded.");
                }
            }

            Tracer.TraceDebug(nameof(TransactionsViewModel), $"{nameof(BuildViewModels)}: tickets={ticketViewModels.Count()}");
            ticketViewModels.Sort(TransactionViewModel.CompareItemDate);
            return ticketViewModels.ToList();
        }

        // Get all the transactions from the Server and the local storage
        // Merge the transactions from that are not already in the server list
        // The server is not synchronized with Local updates
        private void MergeDeviceTransactions(List<TransactionViewModel> mergedViewModels)
        {
            // Get All the Local transactions that were not received from the MP24 Service.
            // These are transactions not yet tracked by the MP24 Service, skipped or
            // if the Service call is not active.
            _unmergedDeviceTransactions = _unmergedDeviceTransactions.Where(dt => mergedViewModels.Find(vm => vm.ConfirmationNumber == dt.ConfirmationNumber) == null).ToList();

            // Is there something to merge?
            if (!_unmergedDeviceTransactions.Any())
            {
                // Every device item was either matched to a server confirmation now or on earlier
                // pages, or inserted into an earlier page.
                return;
            }

            // Merge the Local transactions into the MP24 transactions list
            TransactionViewModel lastItemViewModel = mergedViewModels.LastOrDefault();
            // Takes items from the front of the sorted unmerged list. If the server page is empty,
            // or this is the last page, every remaining item is appended.
            while (_unmergedDeviceTransactions.Any())
            {
                TransactionViewModel tvm = _unmergedDeviceTransactions.First();

                // No more transactions to merge when the
                // local item date is smaller than the last
                // MP24 item date and more pages are to come.
                if (!_hasLoadedAllData && lastItemViewModel != null && TransactionViewModel.CompareItemDate(tvm, lastItemViewModel) > 0)
                {
                    // This device item sorts after the last server item while more pages remain,
                    // so it and the ones behind it wait for a later page, where the server may
                    // return the same confirmation and it would be dropped as matched.
                    break;
                }

                mergedViewModels.Add(tvm);
                // Removed from the front so it is inserted once only; the sort that follows puts
                // the appended items into date order with the server rows.
                _unmergedDeviceTransactions.RemoveAt(0);
            }

            // Sort the transactions, because the local ones were added after the MP24 transactions
            mergedViewModels.Sort(TransactionViewModel.CompareItemDate);
        }

        /// <summary>
        /// Called from Prepare, so each preparation records one screen view for the current filter.
        /// </summary>
        private void MeasureAnalyticsScreen()
        {
            switch (_displayFilter)
            {
                case DisplayFilter.All:
                    TalvabexViewModel.Analytics.MeasureScreen(AnalyticsScreenNames.MyPurchases);
                    TealiumService.TrackViewEventByPageName("all orders");
                    break;

                case DisplayFilter.Recurring:
                    TalvabexViewModel.Analytics.MeasureScreen(AnalyticsScreenNames.RecurringPayments);
                    TealiumService.TrackViewEventByPageName("recurring payments");
                    break;

                case DisplayFilter.UpcomingTickets:
                    TalvabexViewModel.Analytics.MeasureScreen(AnalyticsScreenNames.MyTickets);
                    TealiumService.TrackViewEventByPageName("upcoming tickets and orders");
                    break;
            }
        }

        /// <summary>
        /// Only marks the attempt; the reload waits for the next app resume, when
        /// OnAppLifeCycleEvent calls Refresh.
        /// </summary>
        private void OnTicketRefund(object r, TicketRefundMessage msg)
        {
            TriedToRefund = true;
        }

        /// <summary>
        /// Clears the refund flag before reloading so another resume does not trigger a second
        /// reload.
        /// </summary>
        public async Task Refresh()
        {
            // LoadData starts again from the first page, which clears the group collections.
            TriedToRefund = false;

            await LoadData();
            RaiseAllPropertiesChanged();
        }

        /// <summary>
        /// Any ClosePageMessage closes this page. A failure is logged here because an exception
        /// escaping an async void handler would be raised on the synchronization context.
        /// </summary>
        async void OnClosePageMessage(object r, ClosePageMessage msg)
        {
            try
            {
                await Close();
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
        }

        #endregion
    }
}
