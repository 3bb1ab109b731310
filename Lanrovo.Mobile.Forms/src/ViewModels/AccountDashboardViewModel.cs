/*
 * Drives the signed-in account dashboard by gathering today's ticket and concession confirmations,
 * loyalty totals, gift cards, coupon rewards and a loyalty QR code from the Account singleton and
 * the API clients. It exposes these as bindable properties and as relay commands that open the
 * barcode, history and gift card screens. Initialize and RequestUpdate share the _isUpdating flag
 * so only one load runs at a time, and both lead into Refresh, which calls LoadData when online
 * and takes a device path when offline or when an online load fails. LoadYourConfirmations
 * rebuilds the ticket lists, feeds the countdown child view model and triggers the coupon and gift
 * card load, which is guarded by _loadedCouponsAndGiftCards. Login changes, account summary
 * changes and the messenger messages registered in the constructor re-run parts of this flow, and
 * Stop detaches all of those subscriptions.
 */
using Autofac;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using MonkeyCache;
using Lanrovo.Framework;
using Lanrovo.Framework.Enums.Loyalty;
using Lanrovo.Framework.Enums.Mobile;
using Lanrovo.Mobile.Common;
using Lanrovo.Mobile.Forms.Constants;
using Lanrovo.Mobile.Forms.Enums;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.Messages;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.Utilities;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Essentials = Xamarin.Essentials;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Encoding = System.Text.Encoding;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public partial class AccountDashboardViewModel : SubscriptionsBaseViewModel
    {
        #region Fields

        /// <summary>
        /// Supplied by the constructor and used only by GenerateQrCodeImageBytes, which renders the
        /// loyalty ID as a 200 by 200 image.
        /// </summary>
        private IQrCodeService _qrCodeService;

        /// <summary>
        /// Guard for LoadCouponsAndGiftCards: while it is true, the coupon and gift card requests
        /// are skipped. It is reset to false on every login state change, on pull-to-refresh and
        /// whenever LoadYourConfirmations finds items to show. It is set to true only after both
        /// awaited loads return.
        /// </summary>
        private bool _loadedCouponsAndGiftCards = false;

        /// <summary>
        /// Set while Initialize or RequestUpdate is running, so an overlapping call returns early
        /// instead of starting a second load; each of those methods clears it in a finally block.
        /// </summary>
        private bool _isUpdating;

        /// <summary>
        /// Concession confirmations from the last LoadYourConfirmations call after ExcludeRefunds;
        /// kept private and turned into FilteredSIAT for binding.
        /// </summary>
        private List<ConcessionConfirmationMini> Concessions { get; set; }

        /// <summary>
        /// Ticket confirmations from the last load after ExcludeRefunds, passed as they are to the
        /// barcode and loyalty scan screens. The constructor starts it as an empty list.
        /// </summary>
        [ObservableProperty]
        private List<TicketConfirmationMini> _tickets;

        /// <summary>
        /// View models built from Tickets for the cutoff window; copied into TicketShowtimes and
        /// handed to each barcode screen the commands open.
        /// </summary>
        [ObservableProperty]
        private List<ConfirmationShowtimeMiniViewModel> _filteredShowtimes;

        /// <summary>
        /// Concession view models built from Concessions for the same window; sent to the barcode
        /// screens, and to the loyalty scan screen as SIATOrders.
        /// </summary>
        [ObservableProperty]
        private List<ConcessionConfirmationMiniViewModel> filteredSIAT;

        /// <summary>
        /// Set to true by OnTicketRefund when a TicketRefundMessage arrives; nothing in this class
        /// sets it back to false.
        /// </summary>
        [ObservableProperty]
        private bool triedToRefund;

        /// <summary>
        /// Mixed list of showtime and concession view models from
        /// CombineConfirmationMiniViewModels. It is cleared at the start of each
        /// LoadYourConfirmations and refilled with a single AddRange.
        /// </summary>
        [ObservableProperty]
        private ObservableRangeCollection<object> combinedConfirmationViewModels = new ObservableRangeCollection<object>();

        /// <summary>
        /// Holds at most one pass entry. LoadYourConfirmations rebuilds it when the special event
        /// lookup reports a pass quantity above zero.
        /// </summary>
        [ObservableProperty]
        public ObservableCollection<DFBOscarWeekPassesViewModel> _yourPassesViewModels = new ObservableCollection<DFBOscarWeekPassesViewModel>();

        [ObservableProperty]
        private bool _loyaltyRebrandingProgram;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Determine the availability of Gift Cards
        /// </summary>
        [ObservableProperty]
        private ObservableCollection<GiftCard> _giftCards;

        /// <summary>
        /// Today's showtimes bound by the view. LoadYourConfirmations clears and refills it, and
        /// its count decides whether the countdown receives showtimes and whether account items are
        /// shown.
        /// </summary>
        [ObservableProperty]
        private ObservableRangeCollection<ConfirmationShowtimeMiniViewModel> _ticketShowtimes;

        /// <summary>
        /// Set in LoadYourConfirmations from the TicketShowtimes count, where it picks the
        /// countdown branch.
        /// </summary>
        [ObservableProperty]
        private bool _displayYourTickets;

        /// <summary>
        /// Replaced with a new collection on each successful coupon load rather than cleared in
        /// place, so bindings see a property change instead of item changes.
        /// </summary>
        [ObservableProperty]
        private ObservableCollection<LoyaltyCustomerRewardMiniViewModel> _couponRewardMinis;

        /// <summary>
        /// True when the special event lookup returns a pass quantity above zero; the value is also
        /// copied to Account.Instance.HasDFBPasses.
        /// </summary>
        [ObservableProperty]
        public bool _showDFBPasses;

        /// <summary>
        /// Starts false. LoadYourConfirmations sets it when there are showtimes or passes, and
        /// ToggleRewardsPanel flips it, which also switches CustomerFullName between the full name
        /// and the greeting.
        /// </summary>
        [ObservableProperty]
        private bool _showAccountItems;

        /// <summary>
        /// Holds either the greeting or the full name from Account.Instance, depending on which
        /// path last set it.
        /// </summary>
        [ObservableProperty]
        private string _customerFullName;

        [ObservableProperty]
        private List<string> _memberNotifications;

        [ObservableProperty]
        private string _qRCode;

        [ObservableProperty]
        private List<string> _creditsExpirationMessages;

        [ObservableProperty]
        private List<string> _pointsExpirationMessages;

        /// <summary>
        /// Loyalty points from the account summary. Null means not loaded yet and displays as two
        /// dashes through PointsAvailableString.
        /// </summary>
        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(PointsAvailableString))]
        private int? _pointsAvailable;

        /// <summary>
        /// Redeemed reward count. RewardsSelected sends the user to the no-rewards page when this
        /// count is known and below 1.
        /// </summary>
        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(TotalRedeemedRewardsCountString))]
        private int? _totalRedeemedRewardsCount;

        /// <summary>
        /// Credits count from the summary, shown through PassesAvailableString and CreditsTitle.
        /// </summary>
        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(PassesAvailableString))]
        private int? _passesAvailable;

        /// <summary>
        /// Ticket count from the summary, shown through TicketsAvailableString and TicketsTitle.
        /// </summary>
        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(TicketsAvailableString))]
        private int? _ticketsAvailable;

        /// <summary>
        /// First and last name joined with a single space in LoadData.
        /// </summary>
        [ObservableProperty]
        private string _userName;

        /// <summary>
        /// True when at least one expiration message is present. GetAccountSummary replaces the
        /// list from the account summary.
        /// </summary>
        public bool 
            ShowNotifications
        {
            get
            {
                return ExpirationMessages.Count > 0;
            }
        }

        public string MemberType
        {
            get
            {
                return CustomerProgramDisplayName + " Member";
            }
        }

        public string GiftCardSectionTitle
        {
            get
            {
                return "Your Gift Cards";
            }
        }

        public string GiftCardSectionButtonTitle
        {
            get
            {
                return "Manage Gift Cards";
            }
        }

        /// <summary>
        /// Hidden while the try-again state is showing, even if cards are loaded. A null GiftCards
        /// collection also gives false, because the lifted comparison with null is false.
        /// </summary>
        public bool ShowGiftCards
        {
            get
            {
                return GiftCards?.Count > 0 && !ShowTryAgain;
            }
        }

        public string YourTicketsSectionTitle
        {
            get
            {
                return "For Today";
            }
        }

        public string YourTicketsSectionButtonTitle
        {
            get
            {
                return "View All Tickets";
            }
        }

        public string CouponSectionTitle
        {
            get
            {
                return "Your Coupon Rewards";
            }
        }

        public string CouponSectionButtonTitle
        {
            get
            {
                return "View All Rewards";
            }
        }

        /// <summary>
        /// Hidden while the try-again state is showing. The constructor and LoadYourCouponRewards
        /// are the places that assign the collection.
        /// </summary>
        public bool ShowCouponRewards
        {
            get
            {
                return CouponRewardMinis.Count > 0 && !ShowTryAgain;
            }
        }

        /// <summary>
        /// True only in Online mode; Refresh checks the same mode to choose between the network
        /// path and the device path.
        /// </summary>
        public bool IsOnline
        {
            get
            {
                return MobileApp.Instance.Mode ==
                       Common.Enums.MobileAppMode.Online;
            }
        }

        /// <summary>
        /// The "#0" format prints whole numbers with no group separators, so 1500 shows as "1500"
        /// and 0 as "0"; null shows "--".
        /// </summary>
        public string PointsAvailableString
        {
            get
            {
                return PointsAvailable.HasValue
                    ? PointsAvailable.Value.ToString("#0")
                    : "--";
            }
        }

        public string PointsTitle
        {
            get
            {
                // Plural unless the value is exactly 1: 1 gives "Point", while 0 or 5 gives
                // "Points". Null also gives "Points", because null != 1 is true.
                return $"Point{(PointsAvailable != 1 ? "s" : string.Empty)}";
            }
        }

        /// <summary>
        /// Same plural rule as PointsTitle, applied to TotalRedeemedRewardsCount.
        /// </summary>
        public string RewardsTitle
        {
            get
            {
                return $"Reward{(TotalRedeemedRewardsCount != 1 ? "s" : string.Empty)}";
            }
        }

        /// <summary>
        /// Same plural rule, applied to PassesAvailable, so a null count reads "Credits".
        /// </summary>
        public string
            CreditsTitle
        {
            get
            {
                return $"Credit{(PassesAvailable != 1 ? "s" : string.Empty)}";
            }
        }

        /// <summary>
        /// Same plural rule, applied to TicketsAvailable.
        /// </summary>
        public string TicketsTitle
        {
            get
            {
                return $"Ticket{(TicketsAvailable != 1 ? "s" : string.Empty)}";
            }
        }

        /// <summary>
        /// Shown only when there are expiration messages and the configured start date both parses
        /// and is today or earlier. An empty or unparseable setting hides the section. For example,
        /// a start date one day ahead hides it until that day arrives.
        /// </summary>
        public bool ShowExpirationSection
        {
            get
            {
                var showSection = false;

                if (ExpirationMessages?.Count > 0)
                {
                    // Parsed with the current culture on every read, so the setting's text has to
                    // be in a format the device culture accepts.
                    var success = DateTime.TryParse(MobileApp.Instance.Settings.PointExpirationDisplayStartDate, out var pointDate);

                    if (success && DateTime.Today >= pointDate.Date)
                    {
                        showSection = true;
                    }
                }


                return showSection;
            }
        }

        public string MembershipName
        {
            get
            {
                return CustomerProgramDisplayName + " Member";
            }
        }

        public string ConnectionsBannerUrl
        {
            get
            {
                return MobileApp.Instance.Settings.ConnectionsBannerUrl;
            }
        }

        /// <summary>
        /// Empty string when signed out, so Customer is read only while a user is logged in.
        /// </summary>
        public string
            CustomerId
        {
            get
            {
                return Account.Instance.IsLoggedIn
                    ? Account.Instance.Customer.Id.ToString()
                    : string.Empty;
            }
        }

        /// <summary>
        /// Same "#0" and "--" formatting as PointsAvailableString; TicketsAvailableString and
        /// TotalRedeemedRewardsCountString below follow the same pattern.
        /// </summary>
        public string PassesAvailableString
        {
            get
            {
                return PassesAvailable.HasValue
                    ? PassesAvailable.Value.ToString("#0")
                    : "--";
            }
        }

        public string
            TicketsAvailableString
        {
            get
            {
                return TicketsAvailable.HasValue
                    ? TicketsAvailable.Value.ToString("#0")
                    : "--";
            }
        }

        public string TotalRedeemedRewardsCountString
        {
            get
            {
                return TotalRedeemedRewardsCount.HasValue
                    ? TotalRedeemedRewardsCount.Value.ToString("#0")
                    : "--";
            }
        }

        /// <summary>
        /// Starts as an empty list so ShowNotifications can count it before any summary arrives;
        /// GetAccountSummary replaces it with the summary's list.
        /// </summary>
        [ObservableProperty]
        private List<ExpirationMessage> _expirationMessages = new List<ExpirationMessage>();
        /// <summary>
        /// Rendered loyalty QR code; set to null when signed out.
        /// </summary>
        [ObservableProperty]
        private byte[] _qrCodeImageBytes;

        /// <summary>
        /// The dashboard shows exactly when a user is logged in. It reads Account.Instance rather
        /// than a field, so LoginStateChangedHandler and InitializeHelper raise its change
        /// notification by hand.
        /// </summary>
        public bool
            ShowDashboard => IsSignedIn;

        public bool IsSignedIn
        {
            get
            {
                return Account.Instance.IsLoggedIn;
            }
        }

        public bool IsSignedOut
        {
            get
            {
                return !IsSignedIn;
            }
        }

        /// <summary>
        /// Child view model that receives today's showtimes from LoadYourConfirmations; created in
        /// the constructor and stopped in Stop.
        /// </summary>
        private TalvabexCountDownViewModel _countDownViewModel;

        public TalvabexCountDownViewModel CountDownViewModel
        {
            get
            {
                return _countDownViewModel;
            }
        }

        public ObservableRangeCollection<object> CombindConfirmationViewModels { get; protected set; } = new ObservableRangeCollection<object>();

        /// <summary>
        /// Copied into the countdown view model once in the constructor; changing it afterwards
        /// does not reach the child.
        /// </summary>
        [ObservableProperty]
        private TimeSpan _timerElapsedInterval = TimeSpan.FromMinutes(1);

        [ObservableProperty]
        private int _minutesToDisplayMessageAfterCountDown = 20;

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Sets up the countdown child and creates empty collections, so the view and the Show*
        /// properties have something to read before the first load. It then subscribes to the
        /// account events and messenger messages that Stop later removes.
        /// </summary>
        public AccountDashboardViewModel(ILifetimeScope scope, IQrCodeService qrCodeService)
            : base(scope)
        {
            _qrCodeService = qrCodeService;
            _countDownViewModel = new TalvabexCountDownViewModel(scope);
            // The default interval of one minute and the 20-minute message window are copied here
            // once, before the child is initialized.
            _countDownViewModel.MinutesToDisplayMessageAfterCountDown = MinutesToDisplayMessageAfterCountDown;
            _countDownViewModel.TimerElapsedInterval = TimerElapsedInterval;
            ShowAccountItems = false;

            CouponRewardMinis = new ObservableCollection<LoyaltyCustomerRewardMiniViewModel>();
            // Each collection is passed to MakeThreadSafe right after it is created. The coupon
            // collection is passed again whenever LoadYourCouponRewards replaces it.
            MakeThreadSafe(CouponRewardMinis);

            GiftCards = new ObservableCollection<GiftCard>();
            MakeThreadSafe(GiftCards);

            TicketShowtimes = new ObservableRangeCollection<ConfirmationShowtimeMiniViewModel>();
            MakeThreadSafe(TicketShowtimes);

            // An empty list lets the barcode and scan commands run before the first load.
            Tickets = new List<TicketConfirmationMini>();

            TryAgainHeaderText = string.Empty;
            // Text shown with the try-again prompt whenever ShowTryAgain becomes true.
            TryAgainHelpText = "Some account information failed to download";

            // Removed again in Stop; while attached, the Account singleton holds a reference to
            // this instance through these handlers.
            Account.Instance.LoginStateChanged += LoginStateChangedHandler;
            Account.Instance.AccountSummaryChanged += AccountSummary_StateChanged;

            SubscribeToMessages();
        }

        #endregion Constructors

        /// <summary>
        /// Reverses the constructor's setup: stops the countdown, detaches both Account events and
        /// removes every messenger registration for this instance.
        /// </summary>
        public override void Stop()
        {
            base.Stop();

            _countDownViewModel.Stop();

            Account.Instance.LoginStateChanged -= LoginStateChangedHandler;
            Account.Instance.AccountSummaryChanged -= AccountSummary_StateChanged;
            WeakReferenceMessenger.Default.UnregisterAll(this);
        }

        /// <summary>
        /// Each message is handled by this instance until Stop calls UnregisterAll.
        /// </summary>
        private void SubscribeToMessages()
        {
            WeakReferenceMessenger.Default.Register<SubscriptionMembershipChangedMessage>(this, OnSubscriptionMembershipChanged);
            // A cancel or a payment fix changes the membership status as a plan change does.
            WeakReferenceMessenger.Default.Register<SubscriptionCanceledMessage>(this, (r, m) => OnSubscriptionMembershipChanged(r, new SubscriptionMembershipChangedMessage()));
            WeakReferenceMessenger.Default.Register<SubscriptionPaymentUpdatedMessage>(this, (r, m) => OnSubscriptionMembershipChanged(r, new SubscriptionMembershipChangedMessage()));
            WeakReferenceMessenger.Default.Register<TicketPurchasedMessage>(this, OnTicketPurchased);
            WeakReferenceMessenger.Default.Register<TicketRefundMessage>(this, OnTicketRefund);
            WeakReferenceMessenger.Default.Register<TicketUpdatedMessage>(this, OnTicketUpdated);
            WeakReferenceMessenger.Default.Register<RewardRedeemedMessage>(this, OnRewardRedeemed);
            WeakReferenceMessenger.Default.Register<GiftCardAddMessage>(this, OnGiftCardAdded);
            WeakReferenceMessenger.Default.Register<GiftCardUpdateMessage>(this, OnGiftCardUpdated);
        }

		/// <summary>
		/// Reloads confirmations and then fetches gift cards with useCache false. This is async
		/// void, so failures are logged here rather than passed back to the sender.
		/// </summary>
		private async void OnTicketUpdated(object r, TicketUpdatedMessage obj)
        {
            try
            {
                await LoadYourConfirmations();
                // Gift cards are fetched only while logged in, because the call reads Customer.Id.
                if (Account.Instance.IsLoggedIn)
                    await LoadYourGiftCards(Account.Instance.Customer.Id, false);
            }
            catch(Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Only records that a refund was attempted; no data is reloaded.
        /// </summary>
        private void OnTicketRefund(object r, TicketRefundMessage obj)
        {
            TriedToRefund = true;
        }

        /// <summary>
        /// Handles the Message when a new gift card has been added
        /// </summary>
        /// <param name="r">subscriber</param>
        /// <param name="message">the message type</param>
        private void OnGiftCardAdded(object r, GiftCardAddMessage message)
        {
            // For this message, we are given a GC
            // add it.
            if (message.RegisteredGiftCard != null)
            {
                // Added as received, without the positive-balance filter that LoadYourGiftCards
                // applies.
                GiftCards.Add(message.RegisteredGiftCard);
            }
        }

        /// <summary>
        /// Runs on every login or logout. It clears the coupon and gift card guard, loads
        /// everything for a newly signed-in user, and then re-raises ShowDashboard and IsMCPTier
        /// here and on each child view model.
        /// </summary>
        private async void LoginStateChangedHandler(object sender, LoginStateChangedArgs e)
        {
            try
            {
                // Cleared before the login check, so a logout also forces a fresh coupon and gift
                // card load after the next login.
                _loadedCouponsAndGiftCards = false;
                if (Account.Instance.IsLoggedIn)
                {
                    // Called without the refresh flag, so the summary is copied from
                    // Account.Instance by GetAccountSummary instead of being fetched again.
                    await LoadData(Account.Instance.Customer.Id, MobileApp.Instance.Platform);
                }
                RaisePropertyChanged(nameof(ShowDashboard));
                RaisePropertyChanged(nameof(IsMCPTier));

                // Each child exposes its own IsMCPTier, so each one is notified separately.
                if (TicketShowtimes != null)
                {
                    foreach (ConfirmationShowtimeMiniViewModel viewModel in TicketShowtimes)
                    {
                        viewModel.RaisePropertyChanged(nameof(viewModel.IsMCPTier));
                    }
                }

                if (CountDownViewModel != null)
                {
                    CountDownViewModel.RaisePropertyChanged(nameof(CountDownViewModel.IsMCPTier));
                }

                if (CouponRewardMinis != null)
                {
                    foreach (LoyaltyCustomerRewardMiniViewModel viewModel in CouponRewardMinis)
                    {
                        viewModel.RaisePropertyChanged(nameof(viewModel.IsMCPTier));
                    }
                }
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Handles the event when a gift card had its balance updated
        /// </summary>
        /// <param name="r">receiver</param>
        /// <param name="message">the message type</param>
        private async void OnGiftCardUpdated(object r, GiftCardUpdateMessage message)
        {
            try
            {
                // Passes useCache false, so the client is created with UseCaching turned off.
                await LoadYourGiftCards(Account.Instance.Customer.Id, false);
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Handles the event when someone purchased a ticket
        /// </summary>
        /// <param name="r">receiver</param>
        /// <param name="msg">the message type</param>
        private async void OnTicketPurchased(object r, TicketPurchasedMessage msg)
        {
            try
            {
                // IsBusy stays true for the whole reload. A failure switches on the try-again
                // state, and the finally block clears busy and re-raises every property.
                IsBusy = true;

                if (Account.Instance.IsLoggedIn)
                {
                    await LoadYourConfirmations();
                }
            }
            catch (Exception ex)
            {
                ShowTryAgain = true;
                MobileApp.Instance.LogException(ex);
            }
            finally
            {
                IsBusy = false;
                RaiseAllPropertiesChanged();
            }
        }

        /// <summary>
        /// Account summary events only copy the summary values into the bindable properties.
        /// </summary>
        private void AccountSummary_StateChanged()
        {
            GetAccountSummary();
        }

        /// <summary>
        /// Copies the five summary values. When no summary is loaded yet, the current values,
        /// including null counts, stay as they are.
        /// </summary>
        private void GetAccountSummary()
        {
            try
            {
                if (Account.Instance.AccountSummary != null)
                {
                    // Each assignment raises its own change and, through NotifyPropertyChangedFor,
                    // the matching *String property.
                    PointsAvailable = Account.Instance.AccountSummary.LoyaltyPoints;
                    TotalRedeemedRewardsCount = Account.Instance.AccountSummary.RedeemedRewardsCount;
                    PassesAvailable = Account.Instance.AccountSummary.CreditsCount;
                    TicketsAvailable = Account.Instance.AccountSummary.TicketsCount;
                    ExpirationMessages = Account.Instance.AccountSummary.ExpirationMessages;
                }
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
        }

        private void RegisterGiftCardViewModel_NewGiftCardRegistered(object sender, RegisterGiftCardEventArgs e)
        {
            GiftCard giftCard = e.RegisteredGiftCard;
            GiftCards.Add(giftCard);
        }

		/// <summary>
		/// Handles plan, cancel and payment updates. It refreshes the subscription status unless
		/// the sender has already done so, re-raises the status properties, and then broadcasts a
		/// RefreshMessage with NotDefined so other view models reload too. Nothing happens while
		/// signed out.
		/// </summary>
		private async void OnSubscriptionMembershipChanged(object r, SubscriptionMembershipChangedMessage message)
        {
            try
            {
                if (Account.Instance.IsLoggedIn)
                {
                    //Skip refresh if already handled
                    if (!message.IsStatusRefreshHandled)
                    {
                        // Skipped when the incoming message says the status refresh was already
                        // handled, which avoids a second request.
                        await Account.Instance.RefreshSubscriptionStatus();
                    }

                    //Raise notifications
                    RaisePropertyChangedNotificationsForStatus();

                    // Notify other viewmodels to do what they need to.
                    WeakReferenceMessenger.Default.Send<RefreshMessage>(new RefreshMessage(RefreshFlag.NotDefined));
                }
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Raises IsMCPTier before the guard, so the tier display updates even when the call is
        /// skipped. If a load is already running, this returns at once without waiting for that
        /// load to finish.
        /// </summary>
        public override async Task Initialize()
        {
            RaisePropertyChanged(nameof(IsMCPTier));

            if (_isUpdating)
            {
                Tracer.TraceDebug(GetType().Name, "Initialize: Skipping initialization, currently updating");
                return;
            }

            // Set before the first await, so a second call arriving during InitializeHelper sees
            // it.
            _isUpdating = true;

            try
            {
                Tracer.TraceDebug(GetType().Name, "Initialize: Awaiting AccountDashboardViewModel.InitializeHelper");
                await InitializeHelper();
            }
            finally
            {
                _isUpdating = false;
            }
        }

        /// <summary>
        /// The order matters: the base class initializes first, then Refresh loads the dashboard
        /// data and hands showtimes to the countdown, and then the countdown initializes.
        /// IsInitialized is set only after all three complete, so an exception leaves it false and
        /// the next RequestUpdate runs InitializeHelper again.
        /// </summary>
        private async Task InitializeHelper()
        {
            await base.Initialize();

            await Refresh();

            await _countDownViewModel.Initialize();

            IsInitialized = true;
            RaisePropertyChanged(nameof(ShowDashboard));
        }

        /// <summary>
        /// Chooses one action by priority: initialization first, then a pull-to-refresh reload,
        /// then a retry when the try-again state is on, and otherwise nothing. While another load
        /// holds _isUpdating, it only traces which case applied. For example, a pull-to-refresh on
        /// an initialized dashboard with no load running calls Refresh(true).
        /// </summary>
        public async Task RequestUpdate(bool isParentPullToRefreshing)
        {
            if (_isUpdating)
            {
                if (!IsInitialized)
                {
                    Tracer.TraceDebug(GetType().Name, "RequestUpdate: Skipping initialization, currently updating");
                }
                else if (isParentPullToRefreshing)
                {
                    Tracer.TraceDebug(GetType().Name, "RequestUpdate: Parent requested pull-to-refresh, but currently updating");
                }
                else if (ShowTryAgain)
                {
                    Tracer.TraceDebug(GetType().Name, "RequestUpdate: Needs to be refreshed, but currently updating");
                }
                else
                {
                    Tracer.TraceDebug(GetType().Name, "RequestUpdate: Nothing to do, but currently updating");
                }

                return;
            }

            _isUpdating = true;

            try
            {
                if (!IsInitialized)
                {
                    Tracer.TraceDebug(GetType().Name, "RequestUpdate: Awaiting AccountDashboardViewModel.InitializeHelper");
                    await InitializeHelper();
                }
                else if (isParentPullToRefreshing)
                {
                    Tracer.TraceDebug(GetType().Name, "RequestUpdate: Awaiting AccountDashboardViewModel.Refresh due to pull-to-refresh request");
                    await Refresh(isParentPullToRefreshing);
                }
                else if (ShowTryAgain)
                {
                    Tracer.TraceDebug(GetType().Name, "RequestUpdate: Awaiting AccountDashboardViewModel.Refresh due to try again condition");
                    await Refresh();
                }
                else
                {
                    Tracer.TraceDebug(GetType().Name, "RequestUpdate: Nothing to do");
                }
            }
            finally
            {
                _isUpdating = false;
            }
        }

        /// <summary>
        /// When signed in and online, it calls LoadData, and pullToFresh also fetches the summary
        /// and status from the server and clears the coupon guard. When offline, or when the online
        /// load fails without try-again already being on, it takes the device path and then
        /// switches on try-again. When signed out, only the default subscription and the
        /// confirmations are loaded.
        /// </summary>
        private async Task Refresh(bool pullToFresh = false)
        {
            if (Account.Instance.IsLoggedIn)
            {
                bool shouldLoadFromDevice = false;
                if (pullToFresh)
                {
                    _loadedCouponsAndGiftCards = false;
                }

                if (MobileApp.Instance.Mode == Common.Enums.MobileAppMode.Online)
                {
                    // Captured before LoadData resets ShowTryAgain. If it was false and wasLoaded
                    // comes back false, the device path runs. If it was already true and the load
                    // fails again, the device path is skipped and ShowTryAgain stays true from
                    // LoadData.
                    bool oldShowTryAgain = ShowTryAgain;

                    Tracer.TraceDebug(GetType().Name, $"Refresh: user is signed in, device is online, oldShowTryAgain={oldShowTryAgain}");
                    var wasLoaded = await LoadData(Account.Instance.Customer.Id, MobileApp.Instance.Platform, pullToFresh);
                    Tracer.TraceDebug(GetType().Name, $"Refresh: after calling LoadData, wasLoaded={wasLoaded}");

                    if (!oldShowTryAgain && !wasLoaded)
                    {
                        // Failed to load data online
                        shouldLoadFromDevice = true;
                        Tracer.TraceDebug(GetType().Name, "Refresh: failed to load data, falling back to device");
                    }
                }

                if (MobileApp.Instance.Mode == Common.Enums.MobileAppMode.Offline ||
                    shouldLoadFromDevice)
                {
                    Tracer.TraceDebug(GetType().Name, $"Refresh: mode={MobileApp.Instance.Mode}, loading data from device");
                    await GenerateQrCodeImageBytes();
                    await Account.Instance.LoadSubscriptionInfo();
                    await LoadYourConfirmations();
                    CustomerFullName = Account.Instance.CustomerGreeting;

                    RaisePropertyChangedNotificationsForStatus();

                    // Always set after the device path, so RequestUpdate's try-again branch calls
                    // Refresh again on a later request.
                    ShowTryAgain = true;
                }
            }
            else
            {
                Tracer.TraceDebug(GetType().Name, "Refresh: user is not signed in, loading default subscription");
                Account.Instance.LoadDefaultSubscriptionInfo();
                await LoadYourConfirmations();
            }
        }

        /// <summary>
        /// These three status properties are not raised by any assignment in this class, so they
        /// are raised here after each status refresh or device load.
        /// </summary>
        private void RaisePropertyChangedNotificationsForStatus()
        {
            RaisePropertyChanged(nameof(DashProgramDisplayName));
            RaisePropertyChanged(nameof(HasStatusDetails));
            RaisePropertyChanged(nameof(CustomerAccountDashStatus));
        }

        /// <summary>
        /// Loads coupons and then gift cards once per guard cycle, and only while logged in. Both
        /// loaders catch and log their own errors, so the guard is set even if one of them failed
        /// internally; only an exception that escapes them leaves it false.
        /// </summary>
        private async Task LoadCouponsAndGiftCards()
        {
            if (!_loadedCouponsAndGiftCards && Account.Instance.IsLoggedIn)
            {
                try
                {
                    await LoadYourCouponRewards(Account.Instance.Customer.Id, MobileApp.Instance.Platform);
                    await LoadYourGiftCards(Account.Instance.Customer.Id);
                    _loadedCouponsAndGiftCards = true;
                }
                catch(Exception ex)
                {
                    MobileApp.Instance.LogException(ex);
                }
            }
        }

        /// <summary>
        /// Load the required data for the Account Dashboard including customer greeting words,
        /// qr code to get scanned and identify user, information on their account (points, active passes etc)
        /// </summary>
        private async Task<bool> LoadData(int customerId, Platform platform, bool refreshAccountStatusAndSummary = false)
        {
            try
            {
                // IsBusy brackets the whole load, and the finally block clears it and raises every
                // property so all derived strings and flags update together.
                IsBusy = true;
                ServiceCallException = null;
                ShowTryAgain = false;

                await GenerateQrCodeImageBytes();

                CustomerFullName = Account.Instance.CustomerGreeting;
                await LoadYourConfirmations();
                UserName = Account.Instance.Customer.FirstName + ' ' + Account.Instance.Customer.LastName;

                // With the flag set (pull-to-refresh), the summary and subscription status are
                // fetched from the server. Without it, the summary already held by
                // Account.Instance is copied in.
                if (refreshAccountStatusAndSummary)
                {
                    await Account.Instance.RefreshAccountSummary(showCompleteWindow: false);
                    await LoadSubscriptionAccountStatus();
                }
                else
                {
                    GetAccountSummary();
                }
            }
            catch (Exception ex)
            {
                ShowTryAgain = true;
                MobileApp.Instance.LogException(ex);
            }
            finally
            {
                IsBusy = false;

                RaiseAllPropertiesChanged();
            }
            // True only when nothing above failed, because ShowTryAgain is cleared at the start of
            // the try block and set again in catch or when confirmations fail to load.
            return !ShowTryAgain;
        }

        /// <summary>
        /// Renders the LoyaltyID at 200 by 200. When signed out, the image is set to null so the
        /// previous image is not kept.
        /// </summary>
        private async Task GenerateQrCodeImageBytes()
        {
            if (Account.Instance.IsLoggedIn)
            {
                QrCodeImageBytes = await _qrCodeService.GetQrCodeBytesAsync(Account.Instance.LoyaltyID, width: 200, height: 200);
            }
            else
            {
                QrCodeImageBytes = null;
            }
        }

        /// <summary>
        /// Rebuilds every confirmation list from one request and then updates passes, account items
        /// and the countdown. Any exception is logged in wrapped form and switches on try-again
        /// instead of propagating, which makes LoadData return false without reaching its own
        /// catch.
        /// </summary>
        private async Task LoadYourConfirmations()
        {
            try
            {
                CombinedConfirmationViewModels.Clear();
                // The window runs from one hour ago to 05:59:59 on the next day. For example, at
                // 20:30 on day D it covers 19:30 on D through 05:59:59 on D+1, so shows after
                // midnight up to that time fall inside it.
                DateTime startCutOff = DateTime.Now.AddMinutes(-60);
                DateTime endCutOff = DateTime.Now.Date.AddDays(1).AddHours(5).AddMinutes(59).AddSeconds(59);
                MyConfirmatonMinisResponse responses = await Account.Instance.GetConfirmationMinis(startCutOff,
                                                                                                   endCutOff,
                                                                                                   true);

                // Both lists pass through ExcludeRefunds and are then converted using the same
                // window.
                Tickets = responses.TicketConfirmationMinis.ExcludeRefunds();
                Concessions = responses.ConcessionConfirmationMinis.ExcludeRefunds();

                // Cleared and then refilled with one AddRange, which reports the whole batch as an
                // Add.
                TicketShowtimes.Clear();
                FilteredShowtimes = Tickets.ToShowtimeMiniViewModels(Scope, startCutOff, endCutOff);
                FilteredSIAT = Concessions.ToConcessionConfirmationMiniViewModels(Scope, startCutOff, endCutOff);
                TicketShowtimes.AddRange(FilteredShowtimes, System.Collections.Specialized.NotifyCollectionChangedAction.Add);
                List<object> combined = FilteredShowtimes.CombineConfirmationMiniViewModels(FilteredSIAT);
                CombinedConfirmationViewModels.AddRange(combined, System.Collections.Specialized.NotifyCollectionChangedAction.Add);

                _displayYourTickets = TicketShowtimes.Count > 0;

                // The pass lookup runs only when the festival-pass setting is on and a user is
                // logged in; otherwise ShowDFBPasses keeps its previous value.
                if (MobileApp.Instance.Settings.EnableDigitalFestivalPasses && Account.Instance.IsLoggedIn)
                {
                    var specialEvents = await Account.Instance.GetCustomerSpecialEventInfo();
                    // A null result or a zero pass quantity gives false, because the lifted
                    // comparison with null is false.
                    ShowDFBPasses = specialEvents?.PassQuantity > 0;
                    Account.Instance.HasDFBPasses = ShowDFBPasses;

                    if (ShowDFBPasses == true)
                    {
                        // Cleared first so repeated loads keep a single entry.
                        YourPassesViewModels.Clear();
                        // A quantity of 1 reads "1 Pass"; any other quantity reads as "N Passes".
                        YourPassesViewModels.Add(new DFBOscarWeekPassesViewModel(Scope)
                        {
                            SectionTitle = specialEvents.SpecialEventName,
                            TheaterName = specialEvents.TheaterName,
                            TotalPasses = specialEvents.PassQuantity == 1 ? $"{specialEvents.PassQuantity} Pass" : $"{specialEvents.PassQuantity} Passes",
                            OscarMovieImageUrl = specialEvents.ImageUrl,
                            SpecialEventId = specialEvents.SpecialEventId
                        });
                    }
                }

                // When there is anything to show, the guard is reset so coupons and gift cards
                // reload on every confirmation load. Otherwise they load on demand through
                // ToggleRewardsPanel, QRCodeSelected or ShowGiftCardsInCarouselView.
                ShowAccountItems = TicketShowtimes.Count > 0 || ShowDFBPasses;
                if (ShowAccountItems)
                {
                    _loadedCouponsAndGiftCards = false;
                    await LoadCouponsAndGiftCards();
                }


                if (_displayYourTickets)
                {
                    // The countdown gets its own copy of the showtimes, so later changes to
                    // TicketShowtimes reach it only on the next load.
                    CountDownViewModel.ConfirmedShowtimes = new ObservableCollection<ConfirmationShowtimeMiniViewModel>(TicketShowtimes);
                    MakeThreadSafe(CountDownViewModel.ConfirmedShowtimes);
                    RaisePropertyChanged(nameof(TicketShowtimes));
                }
                else
                {
                    // Null-conditional because the countdown's collection may not have been set
                    // yet.
                    CountDownViewModel.ConfirmedShowtimes?.Clear();
                    RaisePropertyChanged(nameof(TicketShowtimes));
                    RaisePropertyChanged(nameof(CountDownViewModel));
                    RaisePropertyChanged(nameof(CountDownViewModel.ConfirmedShowtimes));
                }

            }
            catch (Exception ex)
            {
                // Wrapped with a fixed message before logging; the method then returns normally
                // with ShowTryAgain switched on.
                Exception exc = new Exception("Error loading Confirmations", ex);
                MobileApp.Instance.LogException(exc);
                ShowTryAgain = true;
            }
        }

        /// <summary>
        /// Runs only when the ShowGiftCard setting is on. When the response has data, the
        /// collection is cleared and refilled in place with cards whose balance is above zero, so
        /// zero-balance cards are dropped. A null response or null Data leaves the current cards
        /// untouched.
        /// </summary>
        private async Task LoadYourGiftCards(int customerId, bool useCache = true)
        {
            try
            {
                if (MobileApp.Instance.Settings.ShowGiftCard)
                {
                    CustomerClient apiClient = new CustomerClient { UseCaching = useCache };
                    var response = await apiClient.GiftCardsAsync(Account.Instance.Customer.Id);

                    if (response?.Data != null)
                    {
                        var giftCardResponse = new ObservableCollection<GiftCard>(response.Data);

                        GiftCards.Clear();
                        foreach (var giftCard in giftCardResponse)
                        {
                            if (giftCard.Balance > 0)
                            {
                                GiftCards.Add(giftCard);
                            }
                        }

                        RaisePropertyChanged(nameof(ShowGiftCards));
                    }
                }
            }
            catch (Exception ex)
            {
                Exception exc = new Exception("Error loading your gift cards", ex);
                MobileApp.Instance.LogException(exc);
            }
        }

        /// <summary>
        /// Maps each reward to a view model and swaps in a new collection. Failures are logged in
        /// wrapped form, and the previous collection stays in place.
        /// </summary>
        private async Task LoadYourCouponRewards(int customerId,
                                                 Platform platform)
        {
            try
            {
                LoyaltyClient apiClient = new LoyaltyClient();
                BaseResponse<List<LoyaltyCustomerRewardMini>> response = await apiClient.GetYourCouponRewardsMinified(customerId, platform);

                if (response?.Data != null)
                {
                    var couponMinis = new ObservableCollection<LoyaltyCustomerRewardMini>(response.Data).Select(x => new LoyaltyCustomerRewardMiniViewModel(Scope, x, false, Mode.NotSet)).ToList();
                    CouponRewardMinis = new ObservableCollection<LoyaltyCustomerRewardMiniViewModel>(couponMinis);
                    MakeThreadSafe(CouponRewardMinis);
                }
            }
            catch (Exception ex)
            {
                Exception exc = new Exception("Error loading your coupon rewards", ex);
                MobileApp.Instance.LogException(exc);
            }
        }

        /// <summary>
        /// After a redemption, only the coupon rewards are reloaded here.
        /// </summary>
        private async void OnRewardRedeemed(object r, RewardRedeemedMessage message)
        {
            try
            {
                await LoadYourCouponRewards(Account.Instance.Customer.Id, MobileApp.Instance.Platform);
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Opens the gift card list in NoGifting mode.
        /// </summary>
        [RelayCommand]
        public async Task ManageGiftCards()
        {
            var parameters = new YourGiftCardsViewModel.Parameters { Mode = GiftCardMode.NoGifting, };
            await Navigate<YourGiftCardsViewModel, YourGiftCardsViewModel.Parameters>(parameters);
        }

        [RelayCommand]
        private async Task ShowGiftCardsInCarouselView(GiftCard giftCard)
        {
            // Opened from the gift cards page too, before the dashboard has loaded its cards.
            await LoadCouponsAndGiftCards();
            // GiftCards and CouponRewardMinis are copied with ToList, while FilteredShowtimes and
            // FilteredSIAT are passed as the same list instances.
            TicketBarcodeScanViewModel.Parameter parameter = new TicketBarcodeScanViewModel.Parameter
            {
                ConfirmationShowtimeMiniViewModels = FilteredShowtimes,
                ConcessionConfirmationMiniViewModels = FilteredSIAT,
                GiftCardNumber = giftCard.Number,
                SelectedTicketType = TicketBarcodeScanViewModel.TicketType.GiftCard,
                GiftCards = this.GiftCards?.ToList(),
                CouponMinis = this.CouponRewardMinis?.ToList(),
                AddLoyaltyMemberInfo = Account.Instance.IsLoggedIn
            };
            await NavigateModal<TicketBarcodeScanViewModel, TicketBarcodeScanViewModel.Parameter>(parameter);
        }

        /// <summary>
        /// Take user to gift card detail screen
        /// </summary>
        [RelayCommand]
        private async Task ShowGiftCard(GiftCard giftCard)
        {
            await Navigate<GiftCardDetailViewModel, GiftCardDetailViewModel.Parameters>(
                new GiftCardDetailViewModel.Parameters { GiftCard = giftCard });
        }

        /// <summary>
        /// Take user to the barcode screen for the coupon
        /// </summary>
        [RelayCommand]
        private async Task ShowCouponCard(LoyaltyCustomerRewardMiniViewModel coupon)
        {
            // Same parameter shape as the other barcode commands, with the coupon's OnlineCode and
            // the Coupon type.
            TicketBarcodeScanViewModel.Parameter parameter = new TicketBarcodeScanViewModel.Parameter
            {
                ConfirmationShowtimeMiniViewModels = FilteredShowtimes,
                ConcessionConfirmationMiniViewModels = FilteredSIAT,
                CouponNumber = coupon.OnlineCode,
                SelectedTicketType = TicketBarcodeScanViewModel.TicketType.Coupon,
                GiftCards = GiftCards?.ToList(),
                CouponMinis = CouponRewardMinis?.ToList(),
                AddLoyaltyMemberInfo = Account.Instance.IsLoggedIn
            };
            await NavigateModal<TicketBarcodeScanViewModel, TicketBarcodeScanViewModel.Parameter>(parameter);
        }

        /// <summary>
        /// Ignored until a user is signed in and the dashboard is initialized. It loads coupons and
        /// gift cards, if the guard allows, before flipping the panel. The title shows the full
        /// name while the panel is open and the greeting while it is closed.
        /// </summary>
        [RelayCommand]
        private async Task ToggleRewardsPanel()
        {
            try
            {
                if (!Account.Instance.IsLoggedIn || !IsInitialized)
                {
                    return;
                }

                await LoadCouponsAndGiftCards();

                ShowAccountItems = !ShowAccountItems;
                CustomerFullName = ShowAccountItems ? Account.Instance.CustomerFullName : Account.Instance.CustomerGreeting;
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Passes the tapped showtime's confirmation and order number along with every current
        /// list.
        /// </summary>
        [RelayCommand]
        private async Task ShowTodaysTicketBarcode(ConfirmationShowtimeMiniViewModel showtimeMiniViewModel)
        {
            TicketBarcodeScanViewModel.Parameter parameter = new TicketBarcodeScanViewModel.Parameter
            {
                ConfirmationNumber = showtimeMiniViewModel.Confirmation,
                OrderNumber = showtimeMiniViewModel.OrderNumber,
                ConfirmationShowtimeMiniViewModels = FilteredShowtimes,
                ConcessionConfirmationMiniViewModels = FilteredSIAT,
                TicketConfirmationMinis = Tickets,
                SelectedTicketType = TicketBarcodeScanViewModel.TicketType.MovieTicket,
                GiftCards = GiftCards?.ToList(),
                CouponMinis = CouponRewardMinis?.ToList(),
                AddLoyaltyMemberInfo = Account.Instance.IsLoggedIn
            };
            await NavigateModal<TicketBarcodeScanViewModel, TicketBarcodeScanViewModel.Parameter>(parameter);
        }

        /// <summary>
        /// Takes a showtime view model but selects the concession barcode type.
        /// </summary>
        [RelayCommand]
        private async Task ShowConcessionsBarCode(ConfirmationShowtimeMiniViewModel showtimeViewMiniViewModel)
        {
            TicketBarcodeScanViewModel.Parameter parameter = new TicketBarcodeScanViewModel.Parameter
            {
                ConfirmationNumber = showtimeViewMiniViewModel.Confirmation,
                OrderNumber = showtimeViewMiniViewModel.OrderNumber,
                ConfirmationShowtimeMiniViewModels = FilteredShowtimes,
                ConcessionConfirmationMiniViewModels = FilteredSIAT,
                TicketConfirmationMinis = Tickets,
                SelectedTicketType = TicketBarcodeScanViewModel.TicketType.ConcessionTicket,
                GiftCards = GiftCards?.ToList(),
                CouponMinis = CouponRewardMinis?.ToList(),
                AddLoyaltyMemberInfo = Account.Instance.IsLoggedIn
            };
            await NavigateModal<TicketBarcodeScanViewModel, TicketBarcodeScanViewModel.Parameter>(parameter);
        }

        /// <summary>
        /// Same as the other barcode commands, for an item from FilteredSIAT with the SIATTicket
        /// type.
        /// </summary>
        [RelayCommand]
        private async Task ShowSIATBarCode(ConcessionConfirmationMiniViewModel concessionConfirmationMiniViewModel)
        {
            TicketBarcodeScanViewModel.Parameter parameter = new TicketBarcodeScanViewModel.Parameter
            {
                ConfirmationNumber = concessionConfirmationMiniViewModel.Confirmation,
                OrderNumber = concessionConfirmationMiniViewModel.OrderNumber,
                ConfirmationShowtimeMiniViewModels = FilteredShowtimes,
                ConcessionConfirmationMiniViewModels = FilteredSIAT,
                TicketConfirmationMinis = Tickets,
                GiftCards = GiftCards?.ToList(),
                CouponMinis = CouponRewardMinis?.ToList(),
                SelectedTicketType = TicketBarcodeScanViewModel.TicketType.SIATTicket,
                AddLoyaltyMemberInfo = Account.Instance.IsLoggedIn
            };
            await NavigateModal<TicketBarcodeScanViewModel, TicketBarcodeScanViewModel.Parameter>(parameter);
        }

        /// <summary>
        /// Used by LoadData on the pull-to-refresh path.
        /// </summary>
        private async Task LoadSubscriptionAccountStatus()
        {
            await Account.Instance.RefreshSubscriptionStatus();
        }

        /// <summary>
        /// Opens rewards history on the Credits panel; HistorySelected opens the same page on the
        /// Points panel.
        /// </summary>
        [RelayCommand]
        private async Task PassesSelected()
        {
            var parameters = new MovieRewardsHistoryViewModel.MovieRewardsHistoryViewModelParameters(DefaultPanel.Credits);
            await Navigate<MovieRewardsHistoryViewModel, MovieRewardsHistoryViewModel.MovieRewardsHistoryViewModelParameters>(parameters);
        }

        [RelayCommand]
        private async Task HistorySelected()
        {
            var parameters = new MovieRewardsHistoryViewModel.MovieRewardsHistoryViewModelParameters(DefaultPanel.Points);
            await Navigate<MovieRewardsHistoryViewModel, MovieRewardsHistoryViewModel.MovieRewardsHistoryViewModelParameters>(parameters);
        }

        /// <summary>
        /// Asks the user to verify with the account's auth type first, and navigates to upcoming
        /// tickets only when verification succeeds.
        /// </summary>
        [RelayCommand]
        private async Task ShowYourTickets()
        {
            bool isAuthenticated = await ValidatedUser($"Verify with {Account.Instance.AuthType}", $"You must verify using your {Account.Instance.AuthTypeScanCaption} to see your tickets");
            if (isAuthenticated)
            {
                var parameters = new TransactionsViewModel.Parameters { DisplayFilter = TransactionsViewModel.DisplayFilter.UpcomingTickets };
                await Navigate<TransactionsViewModel, TransactionsViewModel.Parameters>(parameters);
            }
        }

        /// <summary>
        /// Coupons and gift cards are loaded before the parameter is built, so the scan screen gets
        /// them even if the panel was never opened.
        /// </summary>
        [RelayCommand]
        private async Task QRCodeSelected()
        {
            await LoadCouponsAndGiftCards();
            LoyaltyScanViewModel.Parameter parameter = new LoyaltyScanViewModel.Parameter
            {
                TodayShowtimes = TicketShowtimes?.ToList(),
                Tickets = Tickets,
                SIATOrders = FilteredSIAT,
                GiftCards = GiftCards?.ToList(),
                Coupons = CouponRewardMinis?.ToList()
            };
            // Navigation is skipped when the LoyaltyID is null, empty or whitespace, even though
            // the load above has already run.
            if (!String.IsNullOrWhiteSpace(Account.Instance.LoyaltyID))
            {
                await NavigateModal<LoyaltyScanViewModel, LoyaltyScanViewModel.Parameter>(parameter);
            }
        }

        /// <summary>
        /// Does nothing while signed out.
        /// </summary>
        [RelayCommand]
        private async Task RewardsSelected()
        {
			if (!IsSignedIn)
			{
				return;
			}

			// Only a known count below 1 goes to the no-rewards page. A null count, for example
			// before the summary arrives, falls through to the rewards list.
			if (TotalRedeemedRewardsCount.HasValue)
			{
				if (TotalRedeemedRewardsCount.Value < 1)
				{
					await Navigate<NoRewardsViewModel>();
					return;
				}
			}

			var parameters = new LoyaltyRewardsViewModel.Parameters { Mode = Mode.MyRewards };
            await Navigate<LoyaltyRewardsViewModel, LoyaltyRewardsViewModel.Parameters>(parameters);
        }
    }
}
