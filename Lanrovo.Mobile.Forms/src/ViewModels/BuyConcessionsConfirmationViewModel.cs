/*
 * Drives a concessions order confirmation screen. Prepare reads the navigation parameters and,
 * when a serialized confirmation is supplied, builds the confirmation, bulletin and theater view
 * models straight from it; it also requests a QR code image for the confirmation id. Initialize
 * then calls the service through LoadConfirmation only when no confirmation view model exists yet
 * and an id and email are known. LoadConfirmation fills the same view models, saves the result
 * locally and, for a just-completed purchase, runs the ad, account refresh, analytics, rating and
 * page-event steps. A TicketUpdatedMessage triggers a reload, and Stop unregisters from the
 * messenger.
 */
using CommunityToolkit.Mvvm.Messaging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using CommunityToolkit.Mvvm.ComponentModel;
using Lanrovo.Mobile.Common.Interfaces;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.Messages;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.Services.Facebook;
using Lanrovo.Mobile.Forms.Services.Teal;
using Lanrovo.Mobile.Forms.Utilities;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Newtonsoft.Json;
using Xamarin.Essentials;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public partial class BuyConcessionsConfirmationViewModel : BuyBaseConfirmationViewModel, ITalvabexViewModel<BuyConcessionsConfirmationViewModel.Parameters>,ICloseOnSignOut
    {
        /// <summary>
        /// Direct cast of the base ConfirmationViewModel: yields null while nothing is loaded, and
        /// throws if the base property holds a different view model type.
        /// </summary>
        public ConcessionConfirmationViewModel ConcessionsConfirmationViewModel => (ConcessionConfirmationViewModel)ConfirmationViewModel;

        [ObservableProperty]
        private TheaterViewModel _theaterViewModel;

        [ObservableProperty]
        private BulletinViewModel _SIATBulletin;

        /// <summary>
        /// Formats with full weekday and month names in the current culture, and falls back to an
        /// empty string when no confirmation is loaded.
        /// </summary>
        public string TransactionDateString => ConcessionsConfirmationViewModel?.Confirmation?.TransactionDate.ToString("dddd, MMMM d, yyyy") ?? "";
        /// <summary>
        /// True only when this is not the purchase-completion flow, the order is a purchase, a
        /// start time matches the DateTime pattern and the current local time is not yet past that
        /// start.
        /// </summary>
        public bool ShowRefundLink
        {
            get
            {
                var showRefundLink = false;
                if (!PurchaseCompletion)
                {
                    if (IsPurchase)
                    {
                        if (ConcessionsConfirmationViewModel?.Confirmation.StartTime is DateTime startTime)
                        {
                            var currentDateTime = DateTime.Now;
                            // Compare returns a positive value only when now is strictly later, so
                            // a start time equal to now still shows the link; e.g. a start at
                            // 19:00 checked at 18:59 gives -1 and shows it, while 19:01 gives 1
                            // and hides it.
                            if (DateTime.Compare(currentDateTime, ConcessionsConfirmationViewModel.Confirmation.StartTime) > 0)
                            {
                                showRefundLink = false;
                            }
                            else
                            {
                                showRefundLink = true;
                            }
                        }
                    }
                }
                return showRefundLink;
                
            }
        }

        /// <summary>
        /// Requires both a bulletin object and its own ShowBulletin flag, so a bulletin received
        /// with the flag off stays hidden.
        /// </summary>
        public bool ShowSIATBulletin => SIATBulletin != null && SIATBulletin.ShowBulletin;

        /// <summary>
        /// Whitespace-only messages count as absent.
        /// </summary>
        public bool ShowCardVerificationMessage => !string.IsNullOrWhiteSpace(ConcessionsConfirmationViewModel?.Confirmation?.CardVerificationMessage);

        /// <summary>
        /// Filled by ShowAldevikAd from the purchased order; the ad view is shown only when this
        /// holds at least one entry.
        /// </summary>
        [ObservableProperty]
        private Dictionary<string, string> _attributes;

        [ObservableProperty]
        private bool _showAldevikAdView;

        /// <summary>
        /// Taken from the navigation parameters and later passed to the refund flow as the showtime
        /// to refund.
        /// </summary>
        [ObservableProperty]
        private int _showtimeId;

        /// <summary>
        /// Reset to false at the start of LoadConfirmation and set to true in its finally block, so
        /// it also becomes true after a failed load.
        /// </summary>
        [ObservableProperty]
        private bool _ticketConfirmationLoaded;

        // cons
        public BuyConcessionsConfirmationViewModel(ILifetimeScope scope,
                                        IQrCodeService qrCodeService,
                                        IFacebook facebook,
                                        IAppInfo appInfo,
                                        IDataService dataService)
                                  : base(scope, qrCodeService, facebook, appInfo, dataService)
        {
            // -1 marks "no confirmation"; Prepare and Initialize both test for it before using the
            // id.
            _confirmationId = -1;

            RetryLoadConfirmation = SetupAsyncCommand(RetryLoadConfirmationHandler, true);
            ShowDetailCommand = SetupAsyncCommand(ShowDetailHandler);
            ShowMapCommand = SetupAsyncCommand(ShowMapHandler);
            RefundCommand = SetupAsyncCommand(RefundHandler, true);
            QRCodeSelectedCommand = SetupCommand(QRCodeSelectedHandler, false);

            // Registered here and released in Stop through UnregisterAll, so updates are only
            // handled while the screen is active.
            WeakReferenceMessenger.Default.Register<TicketUpdatedMessage>(this, OnTicketConfirmationUpdated);
        }

        /// <summary>
        /// Runs as async void from the messenger, so every failure must be caught here; clearing
        /// PurchaseCompletion first keeps the reload from repeating the ad, account refresh,
        /// purchase message and analytics that LoadConfirmation runs only for a completed purchase.
        /// </summary>
        private async void OnTicketConfirmationUpdated(object r, TicketUpdatedMessage ticketUpdatedMessage)
        {
            try
            {
                // reset purchase completion flag so we don't try to show AMP banner
                PurchaseCompletion = false;

                await LoadConfirmation();

                // A reload that reports a refund records the refund page event, which the reload
                // path itself only does for purchase completions.
                if (ConfirmationViewModel.IsRefund)
                {
                    TrackTealiumPageEvents();
                }
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Async void, so the caller cannot await it and the QR code may arrive after Initialize
        /// has started; parameters left at the default id of -1 make this method change nothing.
        /// </summary>
        public async void Prepare(Parameters parameter)
        {
            if (parameter.ConfirmationId != -1)
            {
                EmailId = parameter.EmailId;
                ConfirmationId = parameter.ConfirmationId;
                PurchaseCompletion = parameter.PurchaseCompletion;
                ShowtimeId = parameter.ShowtimeId;

                if (!string.IsNullOrEmpty(parameter.ConcessionsConfirmationJson))
                {
                    Title = "Your Order";

                    // deserialize content to ConcessionConfirmation
                    var concessionConfirmationModel = JsonConvert.DeserializeObject<ConcessionConfirmation>(parameter.ConcessionsConfirmationJson);
                    // The id inside the serialized confirmation overrides the one passed in the
                    // parameters.
                    ConfirmationId = concessionConfirmationModel.Confirmation;
                    // Email precedence is the serialized confirmation, then the signed-in
                    // customer, otherwise the EmailId from the parameters is kept.
                    if (!string.IsNullOrEmpty(concessionConfirmationModel.Email))
                    {
                        EmailId = concessionConfirmationModel.Email;
                    }
                    else if (Account.Instance.IsLoggedIn)
                    {
                        EmailId = Account.Instance.Customer.Email;
                    }
                    // Setting the view model here makes Initialize skip the service load.
                    ConfirmationViewModel = concessionConfirmationModel.ToViewModel(Scope);
                    if (concessionConfirmationModel.Bulletin != null)
                    {
                        SIATBulletin = new BulletinViewModel(Scope, null) { TalvabexBulletin = concessionConfirmationModel.Bulletin, OnlyContent = true };
                    }
                    TheaterViewModel = TheaterViewModel.FromBasicTheater(Scope, concessionConfirmationModel.Theater);
                }
                else
                {
                    Title = "Confirmation";
                }

                try
                {
                    // Encodes the confirmation id as its decimal text at a 175 by 175 size; on
                    // failure the error is logged and QrCodeImageBytes keeps its previous value.
                    var bytes = await _qrCodeService.GetQrCodeBytesAsync($"{ConfirmationId}", 175, 175);
                    QrCodeImageBytes = bytes;
                }
                catch (Exception ex)
                {
                    MobileApp.Instance.LogException(ex);
                    MobileApp.Instance.TraceError("BuyTicketsConfirmationViewModel", ex.ToString());
                }
            }
        }

        /// <summary>
        /// With PartialTest true, appends two fixed one-item refunds (dated yesterday and today) to
        /// PartialRefunds; otherwise marks the whole confirmation as refunded today. Does nothing
        /// before a confirmation is loaded.
        /// </summary>
        private void SetupTestRefundData(bool PartialTest)
        {
            if (ConcessionsConfirmationViewModel != null)
            {
                if (PartialTest == true)
                {
                    //Test Data
                    RefundConfirmationViewModel PartialRefund1 = new RefundConfirmation()
                    {
                        RefundDate = DateTime.Today.AddDays(-1),
                        RefundTotal = 4.95M,
                        RefundTax = 1.00M,
                        Payments = new List<Payment>() { new Payment() { PaymentType = "Visa", Amount = 4.95M, CardNumber = "....0026" } },
                        ConcessionItems = new List<ConcessionItem>() { new ConcessionItem() { ProductName = "Hot Dog", Quantity = 1, ProductSubTotal = 3.95M } },
                    }.ToViewModel(Scope, ConcessionsConfirmationViewModel.Confirmation);
                    ConcessionsConfirmationViewModel.PartialRefunds.Add(PartialRefund1);

                    RefundConfirmationViewModel PartialRefund2 = new RefundConfirmation()
                    {
                        RefundDate = DateTime.Today,
                        RefundTotal = 4.95M,
                        RefundTax = 1.00M,
                        Payments = new List<Payment>() { new Payment() { PaymentType = "Visa", Amount = 4.95M, CardNumber = "....0026" } },
                        ConcessionItems = new List<ConcessionItem>() { new ConcessionItem() { ProductName = "Hot Dog", Quantity = 1, ProductSubTotal = 3.95M } },
                    }.ToViewModel(Scope, ConcessionsConfirmationViewModel.Confirmation);
                    ConcessionsConfirmationViewModel.PartialRefunds.Add(PartialRefund2);


                }
                else
                {
                    ConcessionsConfirmationViewModel.Confirmation.IsRefund = true;
                    ConcessionsConfirmationViewModel.Confirmation.RefundDate = DateTime.Today;
                }
            }
        }

        /// <summary>
        /// The base initialization and screen measurement run before the child view models are
        /// created, and the service load happens last so the child view models exist when the load
        /// raises property changes.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();

            Analytics.MeasureScreen(AnalyticsScreenNames.BuySIATConfirmation);

            MFAEnableCardViewModel = new MFAEnableCardViewModel(this.Scope);
            await MFAEnableCardViewModel.Initialize();
            SignedOutUserViewModel = new SignedOutUserViewModel(Scope);
            if (ConcessionsConfirmationViewModel == null)
            {
                // Both an id and an email are needed for the service call; without them the user
                // is told and the screen closes on OK.
                if (ConfirmationId != -1 && !string.IsNullOrEmpty(EmailId))
                {
                    // load ticket confirmation from service
                    await LoadConfirmation();
                }
                else
                {
                    // unable to show data
                    ShowAlert("Error", action: () => Close(), message: "Unable to display concessions confirmation at this time.", buttonConfirmText: "OK");
                }
            }
        }

        /// <summary>
        /// Stops the child view models created in Initialize; the null checks cover Stop being
        /// called before Initialize created them.
        /// </summary>
        public override void Stop()
        {
            base.Stop();
            WeakReferenceMessenger.Default.UnregisterAll(this);
            SignedOutUserViewModel?.Stop();
            MFAEnableCardViewModel?.Stop();
        }

        public ICommand ShowMapCommand { get; protected set; }

        protected async Task ShowMapHandler()
        {
            try
            {
                // Fails if no theater has been loaded; that and any map error surface as an alert
                // instead of escaping the command.
                await OpenExternalMap(TheaterViewModel.Theater.Name, TheaterViewModel.Theater.Latitude, TheaterViewModel.Theater.Longitude);
            }
            catch (Exception ex)
            {
                HandleException(ex, "Error Opening Map", true, HandleExceptionType.ShowAlert);
            }
        }

        /// <summary>
        /// Leaves Attributes and ShowAldevikAdView untouched when the SDK is disabled or the
        /// confirmation is null, and swallows errors after logging so the confirmation load
        /// continues.
        /// </summary>
        private async Task ShowAldevikAd(ConcessionConfirmation concessionConfirmation)
        {
            try
            {
                var aldevikHelper = new AldevikSDKHelper(Scope);
                if (await aldevikHelper.IsAldevikSDKEnabled() && concessionConfirmation != null)
                {
                    Attributes = aldevikHelper.GetConcessionPurchaseAttributes(concessionConfirmation);
                    ShowAldevikAdView = Attributes.Count > 0;
                }
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
        }
        
        /// <summary>
        /// Calls the service with the current email and confirmation id; a response without data or
        /// with a confirmation number of 0 shows an alert that closes the screen, an exception
        /// either shows the retry layout (purchase completion) or an alert, and the finally block
        /// always clears the busy state and refreshes bindings.
        /// </summary>
        public async Task LoadConfirmation()
        {
            IsBusy = true;
            ServiceCallException = null;
            TicketConfirmationLoaded = false;
            try
            {
                ShowProgress("Loading...");

                var customersClient = new CustomerClient();
                var resp = await customersClient.ConcessionConfirmationAsync(EmailId, ConfirmationId);
                // Any response from the service hides an earlier retry layout, before its contents
                // are checked.
                ShowLoadErrorLayout = false;
                if (resp.Data != null)
                {
                    // A confirmation number of 0 is treated as "not found" even though data came
                    // back.
                    if (resp.Data.Confirmation != 0)
                    {
                        if (PurchaseCompletion)
                        {
                            // Run before the view model conversion and awaited, so the ad decision
                            // uses the raw service model.
                            await ShowAldevikAd(resp.Data);
                        }

                        // Convert to view model
                        ConfirmationViewModel = resp.Data.ToViewModel(Scope);

                        // save confirmation to disk
                        Account.Instance.SaveConcessionsConfirmationLocally(resp.Data);
                        if (resp.Data.Bulletin != null)
                        {
                            SIATBulletin = new BulletinViewModel(Scope, null) { TalvabexBulletin = resp.Data.Bulletin, OnlyContent = true };
                        }

                        // Replaces the theater view model used by the map command and page-event
                        // tracking.
                        TheaterViewModel = TheaterViewModel.FromBasicTheater(Scope, resp.Data.Theater);

                        if (PurchaseCompletion)
                        {
                            // Refreshes the account summary before sending TicketPurchasedMessage
                            // so receivers can read up-to-date data.
                            await Account.Instance.RefreshAccountSummary(false);

                            // send message to refresh tabs
                            WeakReferenceMessenger.Default.Send(new TicketPurchasedMessage(0));

                            // Add purchase ticket analytics
                            var analyticsData = new Dictionary<string, string>();
                            if (Account.Instance.IsLoggedIn)
                            {
                                analyticsData.Add("CustomerId", Account.Instance.Customer.Id.ToString());
                            }
                            else
                            {
                                analyticsData.Add("CustomerId", "Guest");
                            }
                            // Reads the amount through the freshly assigned view model; "Purchase
                            // Completed" gets it rounded with Math.Round's default to-even rule,
                            // so 12.5 becomes 12 and 13.5 becomes 14.
                            analyticsData.Add("TotalTransactionAmount", ConcessionsConfirmationViewModel.Confirmation.Amount.ToString());
                            analyticsData.Add("Purchase Completed", Math.Round(ConcessionsConfirmationViewModel.Confirmation.Amount).ToString());
                            Analytics.MeasureEvent("SIATPurchase", analyticsData);

                            // log ecommerce analytics event
                            Analytics.MeasureECommerce(ECommerceHelper.CreateECommerceTransaction(resp.Data));

                            // rating
                            _facebook?.PurchaseCompletedAsync(resp.Data);
                            // The rating step runs only when an IRatingMgr is registered in the
                            // scope.
                            if (Scope.TryResolve<IRatingMgr>(out var ratingMgr))
                            {
                                await ratingMgr.PurchaseComplete();
                            }

                            TrackTealiumPageEvents();
                        }

                    }
                    else
                    {
                        // unable to show data
                        ShowAlert("Load Concessions Confirmation", action: () => Close(), message: "Unable to load Concessios Confirmation at this time.", buttonConfirmText: "OK");
                    }
                }
                else
                {
                    // unable to show data
                    ShowAlert("Load Concessions Confirmation", action: () => Close(), message: "Unable to load Concessions Confirmation at this time.", buttonConfirmText: "OK");
                }
            }
            catch (Exception e)
            {
                // Kept so the UI can report the failure; during purchase completion the retry
                // layout (RetryLoadConfirmation) is shown instead of an alert.
                ServiceCallException = e;
                if (PurchaseCompletion)
                {
                    ShowLoadErrorLayout = true;
                }
                else
                {
                    HandleException(e, "Loading Concessions Confirmation", true, HandleExceptionType.ShowAlert);
                }
            }
            finally
            {
                // RaiseAllPropertiesChanged refreshes every derived property, such as
                // ShowRefundLink and TransactionDateString, which have no change notifications of
                // their own.
                DismissProgress();
                IsBusy = false;
                RaiseAllPropertiesChanged();
                TicketConfirmationLoaded = true;
            }
        }

        /// <summary>
        /// Whatever extraData the caller passes is discarded and rebuilt from the loaded
        /// confirmation and theater; refunds get their own view event, anything else goes to the
        /// base tracking with that data. Errors, including a missing confirmation, are logged and
        /// swallowed.
        /// </summary>
        public override void TrackTealiumPageEvents(Dictionary<string, object> extraData = null)
        {
            try
            {
                extraData = new Dictionary<string, object>();

                extraData = TealiumConfirmationsHelper.GetConcessionConfirmationPageEvents(ConcessionsConfirmationViewModel, TheaterViewModel);
                if (ConcessionsConfirmationViewModel.IsRefund)
                {
                    extraData.SafeAdd("page_name", "refund confirmation");
                    extraData.SafeAdd("page_type", "order");
                    TealiumService.TrackViewEvent("refund", extraData);
                }
                else
                {
                    base.TrackTealiumPageEvents(extraData);
                }
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
        }

        public ICommand RetryLoadConfirmation { get; protected set; }

        /// <summary>
        /// Wired to the retry layout shown when a purchase-completion load fails.
        /// </summary>
        private async Task RetryLoadConfirmationHandler()
        {
            await LoadConfirmation();
        }

        public ICommand ShowDetailCommand { get; protected set; }

        /// <summary>
        /// Hands the already loaded confirmation view model to the detail screen instead of loading
        /// it again.
        /// </summary>
        private async Task ShowDetailHandler()
        {
            var parameters = new ConcessionsConfirmationDetailViewModel.Parameters()
            {
                ConfirmationViewModel = ConcessionsConfirmationViewModel
            };
            await Navigate<ConcessionsConfirmationDetailViewModel, ConcessionsConfirmationDetailViewModel.Parameters>(parameters, true);
        }

        public ICommand RefundCommand { get; protected set; }

        /// <summary>
        /// After either refund path starts, a TicketRefundMessage is sent and this screen closes,
        /// whether or not a refund was actually completed; errors are only logged.
        /// </summary>
        private async Task RefundHandler()
        {
            try
            {
                List<ConfirmationShowtime> refundTicketParams = new List<ConfirmationShowtime>
                {
                    new ConfirmationShowtime
                    {
                        ShowTimeId = ShowtimeId
                    }
                };

                // A settings flag chooses between the in-app refund screen and the refund URL in
                // the external browser.
                if (MobileApp.Instance.Settings.EnableRefundWebView)
                {
                    var parameters = new RefundTicketsViewModel.Parameters()
                    {
                        ConfirmationNumber = ConfirmationViewModel.PurchaseConfirmation.Confirmation,
                        ShowtimeId = ShowtimeId.ToString()
                    };
                    // Already inside a modal stack, the refund screen is pushed onto it; otherwise
                    // it opens as a new modal.
                    if (InModalNavigation)
                    {
                        await Navigate<RefundTicketsViewModel, RefundTicketsViewModel.Parameters>(parameters);
                    }
                    else
                    {
                        await NavigateModal<RefundTicketsViewModel, RefundTicketsViewModel.Parameters>(parameters);
                    }
                }
                else
                {
                    await Browser.OpenAsync(MobileApp.Instance.Settings.RefundTicketsURL, BrowserLaunchMode.External);
                }

                WeakReferenceMessenger.Default.Send(new TicketRefundMessage());
                await Close();
            }
            catch (Exception ex)
            {
                MobileApp.Instance?.LogException(ex);
            }
        }

        public ICommand QRCodeSelectedCommand { get; protected set; }

        /// <summary>
        /// Forwards to the confirmation view model's barcode command and fails if no confirmation
        /// is loaded.
        /// </summary>
        private void QRCodeSelectedHandler()
        {
            ConcessionsConfirmationViewModel.ShowConcessionsBarCodeCommand.Execute(null);
        }

        /// <summary>
        /// Navigation input for Prepare; ConcessionsConfirmationJson, when set, lets the screen
        /// show a confirmation without a service call.
        /// </summary>
        public class Parameters
        {
            public string EmailId { get; set; }
            public long ConfirmationId { get; set; }
            public string ConcessionsConfirmationJson { get; set; }
            public bool PurchaseCompletion { get; set; }
            public int ShowtimeId { get; set; }
            public Parameters()
            {
                // Starts at the -1 sentinel so parameters without an id make Prepare do nothing.
                ConfirmationId = -1;
            }
        }
    }
}
