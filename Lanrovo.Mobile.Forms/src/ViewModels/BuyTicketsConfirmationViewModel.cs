/*
 * Shows a ticket order confirmation and runs the follow-up work around it. Prepare receives either
 * a serialized confirmation, which is shown at once, or only an id and email. Initialize then
 * loads the confirmation from the server through LoadTicketConfirmation when none is set yet, so
 * Initialize depends on Prepare having filled ConfirmationId and EmailId first. When
 * PurchaseCompletion is set, the load also refreshes the account, sends analytics, Facebook and
 * rating events, fills the special-event section and may register a theater geofence. A
 * permissions panel, driven by values kept in Preferences, asks for notification and background
 * location access. Messenger handlers registered in the constructor are removed in Stop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Lanrovo.Mobile.Forms.Services;
using Autofac;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using System.Windows.Input;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Lanrovo.Mobile.Forms.Utilities;
using Lanrovo.Mobile.Forms.Messages;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.AppCenter.Analytics;
using Lanrovo.Mobile.Forms.Views;
using Shiny;
using Lanrovo.Mobile.Forms.Models.Geofencing;
using Shiny.Locations;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.Services.Teal;
using Lanrovo.Mobile.Common.Interfaces;
using Lanrovo.Mobile.Forms.Enums;
using Lanrovo.Mobile.Forms.Services.Facebook;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public partial class BuyTicketsConfirmationViewModel : BuyBaseConfirmationViewModel, ITalvabexViewModel<BuyTicketsConfirmationViewModel.Parameters>, ICloseOnSignOut
    {
        /// <summary>
        /// Filled in LoadTicketConfirmation from the account's special event info when digital
        /// festival passes are enabled; it is 0 when there is no info. BackToSeries passes it on
        /// when navigating.
        /// </summary>
        int _specialEventId;
        /// <summary>
        /// Icon file names that ShowPermissionsPanel picks for each permission row, depending on
        /// whether that permission is currently granted.
        /// </summary>
        private const string ALLOWED_ICON = "permissions_on.png";
        private const string DENIED_ICON = "permissions_off.png";
        /// <summary>
        /// Resolved with TryResolve in the constructor, so it stays null if the container has no
        /// registration. ShowPermissionsPanel and CheckPermissions call it without a null check.
        /// </summary>
        private IPushNotificationHelper _pushNotificationHelper;

        /// <summary>
        /// Navigation input consumed by Prepare. A ConfirmationId of -1 means no confirmation was
        /// supplied, and Prepare then ignores the whole object.
        /// </summary>
        public class Parameters
        {
            public string EmailId { get; set; }
            public long ConfirmationId { get; set; }
            /// <summary>
            /// When not empty, Prepare deserializes this into a TicketConfirmation and shows it
            /// without a server call. Its Email and Confirmation values replace EmailId and
            /// ConfirmationId.
            /// </summary>
            public string TicketConfirmationJson { get; set; }
            /// <summary>
            /// True when the page opens straight after a purchase. It turns on the post-purchase
            /// steps in LoadTicketConfirmation, hides the refund link, and makes load failures show
            /// the retry layout instead of going through HandleException.
            /// </summary>
            public bool PurchaseCompletion { get; set; }

            public Parameters()
            {
                // -1 is the sentinel that Prepare and Initialize test for "no confirmation id".
                ConfirmationId = -1;
            }
        }

        #region Public Properties

        /// <summary>
        /// The CommunityToolkit generator turns each [ObservableProperty] field into a public
        /// property that raises change notifications. LoadTicketConfirmation sets this one to false
        /// at its start and back to true in its finally block, so it also ends up true after a
        /// failed load.
        /// </summary>
        [ObservableProperty]
        private bool _ticketConfirmationLoaded = false;

        /// <summary>
        /// Computed by ShowPermissionsPanel and cleared by DismissPanel, which both Close and
        /// Remind Me Later use.
        /// </summary>
        [ObservableProperty]
        private bool _shouldPermissionPanelVisible = false;

        /// <summary>
        /// Copies the userSawPermissionsPrompts preference. Once it is true, the primary button
        /// reads "Review Permissions" and CheckPermissions opens system settings instead of
        /// prompting again.
        /// </summary>
        [ObservableProperty]

        private bool _showPermissionsCheckmarkList = false;

        [ObservableProperty]
        private string? _notificationsPermissionsImage;

        [ObservableProperty]
        private string? _backgroundLocationPermissionImage;

        /// <summary>
        /// Re-read on every ShowPermissionsPanel call. CheckPermissions uses the last value it read
        /// to decide whether to request push notifications.
        /// </summary>
        [ObservableProperty]
        private bool _isNotificationsAllowed;
        [ObservableProperty]
        private bool _isBackgroundLocationAllowed;

        [ObservableProperty]
        private string? _permissionsTitleText;

        [ObservableProperty]
        private string? _permissionsSubtitleText;

        [ObservableProperty]
        private string? _notificationsPermissionText;

        [ObservableProperty]
        private string? _locationAllTimePermissionText;

        [ObservableProperty]
        private string? _permissionsBodyText;

        [ObservableProperty]
        private string? _permissionsPrimaryButtonText;

        [ObservableProperty]
        private string? _permissionsSecondaryButtonText;

        /// <summary>
        /// Copied from Account.Instance.HasDFBPasses, but only when a special event confirmation
        /// was found after a purchase.
        /// </summary>
        [ObservableProperty]
        private bool _hasDFBPurchases;

        [ObservableProperty]
        private string? _oscarMovieImageUrl;

        [ObservableProperty]
        private string? _sectionTitle;

        [ObservableProperty]
        private string? _theaterName;

        /// <summary>
        /// Label built from PassQuantity. Only values above 1 get the plural: 3 gives "3 Passes",
        /// and both 1 and 0 give "N Pass".
        /// </summary>
        [ObservableProperty]
        private string? _totalPasses;

        /// <summary>
        /// Built from the confirmation's Theater in both Prepare and LoadTicketConfirmation.
        /// TrackTealiumPageEvents passes it to the confirmations helper.
        /// </summary>
        [ObservableProperty]
        private TheaterViewModel _theaterViewModel;

        public ICommand PermissionsCloseCommand { get; protected set; }

        public ICommand RemindMeLaterCommand { get; protected set; }

        public ICommand CheckPermissionsCommand { get; protected set; }

        /// <summary>
        /// Typed view of the base ConfirmationViewModel. It is null when nothing is loaded or when
        /// the base holds another type. Many members below dereference it without checking, so they
        /// only work after a confirmation is set.
        /// </summary>
        public TicketConfirmationViewModel TicketConfirmationViewModel
        {
            get => ConfirmationViewModel as TicketConfirmationViewModel;
        }

        /// <summary>
        /// These computed properties raise no notifications of their own. They refresh through the
        /// RaiseAllPropertiesChanged calls in Prepare and LoadTicketConfirmation.
        /// </summary>
        public string? QrCodeDirections => TicketConfirmationViewModel?.QrCodeDirections;

        public string? ConfirmationDescription => TicketConfirmationViewModel?.TicketConfirmation?.ConfirmationDescription;

        /// <summary>
        /// Set by ShowAldevikAd from the helper's ticket purchase attributes. ShowAldevikAdView
        /// becomes true only when at least one attribute is returned.
        /// </summary>
        [ObservableProperty]
        private Dictionary<string, string> _attributes;

        [ObservableProperty]
        private bool _showAldevikAdView;

        /// <summary>
        /// The section flag is set only for special-event purchases when digital festival passes
        /// are enabled. The pass-purchase flag additionally needs a special event confirmation from
        /// the account.
        /// </summary>
        [ObservableProperty]
        private bool _showOscarsMovieWeekSection, _isOscarsMoviePassPurchase;

        [ObservableProperty]
        private string? _oscarsMovieWeekImageUrl, _oscarsMovieWeekButtonText, _oscarsMovieWeekTitle, _oscarsMovieWeekBody;

        /// <summary>
        /// Filled only when the confirmation has both a non-empty description and a non-empty title
        /// for theater instructions. Otherwise HasTheaterSpecificInstructions is false and these
        /// fields keep their earlier values.
        /// </summary>
        [ObservableProperty]
        private string _theaterSpecificInstructions;

        [ObservableProperty]
        private string _theaterSpecificTitle;
        
        [ObservableProperty]
        private bool _hasTheaterSpecificInstructions;

        /// <summary>
        /// The inverse of EnableRefundWebView. RefundHandler branches on the same setting, choosing
        /// between the in-app refund page and an external browser.
        /// </summary>
        public bool HideBrowserRefund => !MobileApp.Instance.Settings.EnableRefundWebView;

        /// <summary>
        /// True only when this is not a purchase completion, IsPurchase holds, and the first
        /// showtime has not started yet. For example, with a 19:00 start the link shows at 18:30
        /// and when the clock reads exactly 19:00 (Compare returns 0), but is hidden at 19:05. An
        /// empty or null showtime list leaves it false.
        /// </summary>
        public bool ShowRefundLink
        {
            get
            {
                bool showRefund = false;
                //show refund link for future showtimes
                if (!PurchaseCompletion && IsPurchase)
                {
                    // Despite its name, this holds the whole showtime list. The first element is
                    // taken below, once the list is known to be non-empty.
                    var firstShowtime = TicketConfirmationViewModel?.Showtimes;
                    if (firstShowtime?.Any() == true)
                    {
                        var showtimeDatetime = TicketConfirmationViewModel?.Showtimes.First();
                        // DateTime.Compare returns a positive value only when Now is later than
                        // the start time.
                        if (DateTime.Compare(DateTime.Now, showtimeDatetime.Showtime.StartTime) > 0)
                        {
                            showRefund = false;
                        }
                        else
                        {
                            showRefund = true;
                        }
                    }
                }

                return showRefund;
            }
        }

        /// <summary>
        /// NotifyPropertyChangedFor makes ShowTicketBulletin re-evaluate whenever a new bulletin is
        /// assigned.
        /// </summary>
        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(ShowTicketBulletin))]
        private BulletinViewModel? _ticketBulletin;

        /// <summary>
        /// Both a bulletin object and its ShowBulletin flag are needed for the bulletin to display.
        /// </summary>
        public bool ShowTicketBulletin => TicketBulletin != null && TicketBulletin.ShowBulletin;

        /// <summary>
        /// Assigned only when HasTierProgressMessage succeeds. When it does not, the panel flag is
        /// false and any earlier message is left unchanged.
        /// </summary>
        [ObservableProperty]
        private Message? _MCPSubscriptionsTierProgressMessage;

        [ObservableProperty]
        private bool _showMCPProgressPanel = false;

        public List<ConfirmationShowtimeViewModel> TicketShowtimes { get; set; }
        private List<TicketConfirmation> Tickets { get; set; }

        private bool _brightenScreen;
        /// <summary>
        /// Raises its notification by hand. Initialize resets it to false, then sets it to true
        /// when the first showtime is today and the order is not a refund. QRCodeSelectedHandler
        /// passes it to the barcode screen as HoldScreenBrightness.
        /// </summary>
        public bool BrightenScreen
        {
            get => _brightenScreen;
            set
            {
                _brightenScreen = value;
                RaisePropertyChanged(nameof(BrightenScreen));
            }
        }

        /// <summary>
        /// True when the confirmation carries any non-blank card verification message.
        /// </summary>
        public bool ShowCardVerificationMessage => !string.IsNullOrWhiteSpace(TicketConfirmationViewModel?.TicketConfirmation?.CardVerificationMessage);

        #endregion

        #region ctor

        /// <summary>
        /// Wires every command to its handler and subscribes to three messenger messages.
        /// WeakReferenceMessenger holds the recipient weakly, and Stop removes all three
        /// registrations.
        /// </summary>
        public BuyTicketsConfirmationViewModel(ILifetimeScope scope, IQrCodeService qrCodeService, IFacebook facebook, IAppInfo appInfo, IDataService dataService) : base(scope, qrCodeService, facebook, appInfo, dataService)
        {
            Scope.TryResolve(out _pushNotificationHelper);

            // Starts from the -1 sentinel, so Initialize shows its error alert if Prepare never
            // supplies an id.
            _confirmationId = -1;
            RetryLoadTicketConfirmation = SetupAsyncCommand(RetryLoadTicketConfirmationHandler, true);
            ShowDetailCommand = SetupAsyncCommand(ShowDetailHandler, false);
            RefundCommand = SetupAsyncCommand(RefundHandler, true);
            QRCodeSelectedCommand = SetupAsyncCommand(QRCodeSelectedHandler, false);
            TermsAndConditionsCommand = SetupAsyncCommand(TermsAndConditionsHandler, false);
            LearnMoreCommand = SetupAsyncCommand(LearnMore, false);
            CheckPermissionsCommand = SetupAsyncCommand(CheckPermissions, false);
            PermissionsCloseCommand = SetupCommand(PermissionsClose, false);
            RemindMeLaterCommand = SetupCommand(RemindMeLater, false);
            BackToSeriesCommand = SetupAsyncCommand(BackToSeries, false);
            
            // On resume the permissions panel is re-checked, a ticket update triggers a reload,
            // and a close-page message closes this page.
            WeakReferenceMessenger.Default.Register<AppLifeCycleEventMessage>(this, OnAppLifeCycleEvent);
            WeakReferenceMessenger.Default.Register<TicketUpdatedMessage>(this, OnTicketConfirmationUpdated);
            WeakReferenceMessenger.Default.Register<ClosePageMessage>(this, OnClosePageMessage);
        }

        /// <summary>
        /// Only the OnResume event is handled. Coming back from the system settings that
        /// CheckPermissions can open fires a resume, so the panel and its icons reflect permissions
        /// changed there.
        /// </summary>
        private void OnAppLifeCycleEvent(object r, AppLifeCycleEventMessage msg)
        {
            if (msg.EventThatHappened == AppLifeCycleEvent.OnResume)
            {
                ShowPermissionsPanel();
            }
        }

        /// <summary>
        /// Hides the panel and stores a date three months from now. Until that moment passes,
        /// ShowPermissionsPanel keeps the panel hidden: tapping today hides it until the same day
        /// three months later.
        /// </summary>
        private void RemindMeLater()
        {
            DismissPanel();
            var futureDate = DateTime.Now.AddMonths(3);
            Preferences.Set("remindMeLaterValue", futureDate);
        }

        /// <summary>
        /// Hides the panel and adds one to a persisted dismissal count. ShowPermissionsPanel
        /// requires a count below 3, so after the third close (0 to 1 to 2 to 3) the panel never
        /// appears again.
        /// </summary>
        private void PermissionsClose()
        {
            DismissPanel();

            var dismissalCount = Preferences.Get("userDismissalPermissionsCount", 0);
            Preferences.Set("userDismissalPermissionsCount", dismissalCount + 1);
        }

        /// <summary>
        /// An async void method, so callers fire it without awaiting. It does nothing unless
        /// geofence monitoring is enabled. It re-reads both permissions and sets the visibility and
        /// all panel texts on every call. The default remind date is DateTime.MinValue, meaning no
        /// reminder has been stored, so the date condition passes.
        /// </summary>
        public async void ShowPermissionsPanel()
        {
            if (MobileApp.Instance.Settings.EnableGeofenceMonitoring)
            {
                var remindMeDate = Preferences.Get("remindMeLaterValue", DateTime.MinValue);
                var count = Preferences.Get("userDismissalPermissionsCount", 0);

                IsNotificationsAllowed = await _pushNotificationHelper.PushNotificationsAllowed();
                IsBackgroundLocationAllowed = await LocationServices.HasBackgroundLocationPermission();

                // Example: notifications allowed, background location denied, one dismissal and no
                // stored reminder gives true. If both permissions are granted, the panel is hidden
                // regardless of the other conditions.
                ShouldPermissionPanelVisible = (!IsNotificationsAllowed || !IsBackgroundLocationAllowed) && count < 3 &&
                                               remindMeDate != DateTime.Now && DateTime.Now >= remindMeDate;
                var userAllowedSecondLocationPermission = Preferences.Get("userAllowedSecondLocationPermission", false);
                var userAllowedFirstLocationPermission = Preferences.Get("userAllowedFirstLocationPermission", false);
                var userSawPermissionsPrompts = Preferences.Get("userSawPermissionsPrompts", false);

                ShowPermissionsCheckmarkList = userSawPermissionsPrompts;

                PermissionsTitleText = "Access your tickets with just a tap";
                PermissionsBodyText = "Allow the app to use your location to show your tickets and other features when you’re at a theatre.";
                // Once the user has already seen the system prompts, the button changes role from
                // requesting permissions to reviewing them in settings.
                PermissionsPrimaryButtonText = ShowPermissionsCheckmarkList ? "Review Permissions" : "Allow";
                PermissionsSecondaryButtonText = "Remind Me Next Time";
                PermissionsSubtitleText = "Permissions Needed";
                NotificationsPermissionText = "Notifications \"Enabled\"";
                NotificationsPermissionsImage = IsNotificationsAllowed ? ALLOWED_ICON : DENIED_ICON;
                LocationAllTimePermissionText = "Background \"Always Allowed\"";
                BackgroundLocationPermissionImage = IsBackgroundLocationAllowed ? ALLOWED_ICON : DENIED_ICON;
            }
        }

        /// <summary>
        /// Handler for the primary panel button. When the checklist is shown, it only opens system
        /// settings; the resume event re-checks afterwards. Otherwise it asks for push
        /// notifications if needed, then foreground location, and background location only once
        /// foreground is granted. A geofence is registered only after both location levels are
        /// granted. The flags it writes are read by LoadTicketConfirmation and
        /// ShowPermissionsPanel.
        /// </summary>
        private async Task CheckPermissions()
        {
            if (ShowPermissionsCheckmarkList)
            {
                _pushNotificationHelper.OpenSettings();
                return;
            }

            if (!IsNotificationsAllowed)
            {
                await _pushNotificationHelper.EnablePushNotificationsForDevice();

            }

            // A new LocationServices instance is created for each call for the permission
            // requests. The background permission check elsewhere uses its static method instead.
            LocationServices locationServices = new LocationServices(Scope);

            bool response = await locationServices.RequestFirstLevelGeoLocationPermissions();

            if (response)
            {
                Preferences.Set("userAllowedFirstLocationPermission", true);

                // Background location can only be requested after foreground access is granted,
                // which is why this second request sits inside the first success branch.
                response = await locationServices.RequestSecondLevelGeoLocationPermissions();

                if (response)
                {
                    // LoadTicketConfirmation reads this flag after later purchases to decide
                    // whether to register a geofence.
                    Preferences.Set("userAllowedSecondLocationPermission", true);
                    MobileApp.Instance.TraceInfo("GEOFENCE", "Registering Geofence", "GeofenceTracer.txt");

                    // RegisterConfirmationGeofence checks the feature setting and the background
                    // permission again on its own before registering anything.
                    await RegisterConfirmationGeofence(TicketConfirmationViewModel.TicketConfirmation);
                }
            }
            else
            {
                // Only the first-level flag is cleared on denial. The second-level flag keeps
                // whatever value it had before.
                Preferences.Set("userAllowedFirstLocationPermission", false);
            }

            // Marks the prompts as seen, so the next panel shows the checklist and its primary
            // button opens settings.
            Preferences.Set("userSawPermissionsPrompts", true);

            // Re-running the panel logic updates the icons and visibility to match what the user
            // just granted or denied.
            ShowPermissionsPanel();
        }

        private void SetLocationPermissionDeniedPanelText()
        {
            PermissionsBodyText = "In order to offer the best user experience, location services need to be allowed all time.";
            PermissionsPrimaryButtonText = "Dismiss";
        }

        private void DismissPanel()
        {
            ShouldPermissionPanelVisible = false;
        }

        /// <summary>
        /// Messenger handler that nothing awaits. Exceptions from Close are caught and logged here
        /// so they do not escape the async void method.
        /// </summary>
        private async void OnClosePageMessage(object r, ClosePageMessage message)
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

        /// <summary>
        /// Clears PurchaseCompletion before reloading. The reload then skips the post-purchase
        /// analytics and geofence steps, and any failure goes through HandleException. Afterwards
        /// the refreshed confirmation is saved locally, and refund or partial-refund updates are
        /// sent to Tealium.
        /// </summary>
        private async void OnTicketConfirmationUpdated(object r, TicketUpdatedMessage message)
        {
            try
            {
                PurchaseCompletion = false;
                await LoadTicketConfirmation();
                Account.Instance.SaveTicketConfirmationLocally(TicketConfirmationViewModel.TicketConfirmation);

                if (TicketConfirmationViewModel.IsRefund || TicketConfirmationViewModel.HasPartialRefund)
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
        /// Does nothing when ConfirmationId is -1. With JSON, it builds the confirmation view model
        /// before its first await. Because an async void method runs synchronously up to that
        /// point, ConfirmationViewModel is already set when Prepare returns, and Initialize skips
        /// the server load. Without JSON, only the id and email are stored and Initialize fetches
        /// the confirmation. In both cases a QR image is generated afterwards.
        /// </summary>
        public async void Prepare(Parameters parameter)
        {
            if (parameter.ConfirmationId != -1)
            {
                EmailId = parameter.EmailId;
                ConfirmationId = parameter.ConfirmationId;
                PurchaseCompletion = parameter.PurchaseCompletion;

                if (!string.IsNullOrEmpty(parameter.TicketConfirmationJson))
                {
                    Title = "Your Order";
                    

                    TicketConfirmation ticketConfirmation = JsonConvert.DeserializeObject<TicketConfirmation>(parameter.TicketConfirmationJson);
                    // The deserialized values replace the parameter's id and email, so the QR code
                    // below encodes the confirmation number from the JSON.
                    EmailId = ticketConfirmation.Email;
                    ConfirmationId = ticketConfirmation.Confirmation;
                    ConfirmationViewModel =
                        ticketConfirmation.ToViewModel(Scope, false);

                    if (ticketConfirmation.Bulletin != null)
                    {
                        // Any previous bulletin is stopped before being replaced, the same way
                        // LoadTicketConfirmation does it.
                        TicketBulletin?.Stop();
                        TicketBulletin = new BulletinViewModel(Scope,null)
                        {
                            TalvabexBulletin = ticketConfirmation.Bulletin,
                            OnlyContent = true,
                        };
                    }

                    // Must run after ConfirmationViewModel is assigned, because it reads the
                    // confirmation through TicketConfirmationViewModel.
                    FixBlankConfirmationDescription();
                    TheaterViewModel = TheaterViewModel.FromBasicTheater(Scope, ticketConfirmation.Theater);
                }
                else
                {
                    Title = "Confirmation";
                }
                

                try
                {
                    // Encodes the confirmation number into a 175 by 175 image. A failure is logged
                    // and traced but does not stop the page; QrCodeImageBytes simply stays unset.
                    var bytes = await _qrCodeService.GetQrCodeBytesAsync(ConfirmationId.ToString(), 175, 175);
                    QrCodeImageBytes = bytes;
                }
                catch (Exception ex)
                {
                    MobileApp.Instance.LogException(ex);
                    MobileApp.Instance.TraceError("BuyTicketsConfirmationViewModel", ex.ToString());
                }

                // Refreshes the computed properties, such as QrCodeDirections and ShowRefundLink,
                // that have no generated notifications.
                RaiseAllPropertiesChanged();
            }
        }

        /// <summary>
        /// Runs in a fixed order: reset brightness, check the permissions panel, record the screen
        /// view, create the signed-out and MFA card view models, load the confirmation if needed,
        /// decide brightness, and finally call base.Initialize. Brightness is decided after the
        /// load because it reads the loaded showtimes.
        /// </summary>
        public override async Task Initialize()
        {
            BrightenScreen = false;

            if (MobileApp.Instance.Settings.EnableGeofenceMonitoring)
            {
                ShowPermissionsPanel();
            }

            Analytics.MeasureScreen(AnalyticsScreenNames.BuyTicketsConfirmation);

            SignedOutUserViewModel = new SignedOutUserViewModel(Scope);

            MFAEnableCardViewModel = new MFAEnableCardViewModel(Scope);
            // The MFA card is initialized before it receives the enrollment completion chain built
            // by GetMFAEnableCardViewModelParameter.
            await MFAEnableCardViewModel.Initialize();
            MFAEnableCardViewModel.Prepare(GetMFAEnableCardViewModelParameter());
            
            if (ConfirmationViewModel == null)
            {
                // A server load needs both a real confirmation id and an email. Without them, an
                // alert is shown and the page closes when the user taps OK.
                if (ConfirmationId != -1 && !string.IsNullOrEmpty(EmailId))
                {
                    await LoadTicketConfirmation();
                }
                else
                {
                    //Show Error
                    ShowAlert("Error", "Unable to display ticket confirmation at this time.", "OK", () => { Close(); });
                }
            }

            // Refunds never brighten the screen. Only the first showtime is checked.
            if (TicketConfirmationViewModel != null && !TicketConfirmationViewModel.IsRefund)
            {
                //If the showtime is today, turn up the phone brightness
                ConfirmationShowtimeViewModel theShowtime = TicketConfirmationViewModel?.Showtimes?.FirstOrDefault();
                if (theShowtime != null)
                {
                    DateTime showDate = theShowtime.Showtime.StartTime;
                    // Only the date parts are compared. A show at 23:00 today gives true; one at
                    // 00:30 tomorrow gives false.
                    BrightenScreen = (showDate.Date.CompareTo(DateTime.Today) == 0);
                }
            }

            await base.Initialize();
        }

        /// <summary>
        /// The Tealium payload is built by the confirmations helper from the ticket and theater
        /// view models. Refunds and partial refunds are sent as a "refund" view event with a fixed
        /// page name and type. Everything else goes to the base tracker. Any exception is logged
        /// and not rethrown.
        /// </summary>
        public override void TrackTealiumPageEvents(Dictionary<string, object> extraData = null)
        {
            try
            {
                extraData = new Dictionary<string, object>();
                Dictionary<string, object> data = TealiumConfirmationsHelper
                    .GetTicketConfirmationPageEvents(TicketConfirmationViewModel, TheaterViewModel);
                
                if (TicketConfirmationViewModel.IsRefund || TicketConfirmationViewModel.HasPartialRefund)
                {
                    data.SafeAdd("page_name", "refund confirmation");
                    data.SafeAdd("page_type", "order");
                    TealiumService.TrackViewEvent("refund", data);
                }
                else
                {
                    base.TrackTealiumPageEvents(data);
                }
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
        }
        /// <summary>
        /// Unregistering every messenger handler stops a stopped page from reloading or closing
        /// itself when later messages arrive. The signed-out and MFA child view models are stopped
        /// too.
        /// </summary>
        public override void Stop()
        {
            base.Stop();
            SignedOutUserViewModel?.Stop();
            MFAEnableCardViewModel?.Stop();
            WeakReferenceMessenger.Default.UnregisterAll(this);
        }

        #endregion

        /// <summary>
        /// Builds a theater arrival/exit event from the first showtime and starts a matching
        /// enter/exit region. The tracking id is used to skip regions already monitored. The
        /// coordinates are stored in Preferences and the event is cached until the showtime window
        /// ends. It returns early when the feature is off, background permission is missing, or the
        /// order has no showtime. Every exception is traced and logged, not thrown.
        /// </summary>
        private async Task RegisterConfirmationGeofence(TicketConfirmation confirmation)
        {
            try
            {
                //Only register Geofence evetns if feature is enabled and the user has given background permissions for it.
                if (!MobileApp.Instance.Settings.EnableGeofenceMonitoring)
                {
                    return;
                }
                else if (!await LocationServices.HasBackgroundLocationPermission())
                {
                    return;
                }

                IGeofenceManager geofenceManager = ShinyHost.Resolve<IGeofenceManager>();

                //Get the first showtime
                var showtime = confirmation.Showtimes.FirstOrDefault();

                //Make sure the ticket has a showtime still
                if (showtime == null)
                {
                    return;
                }

                // SnacksInATapPurchase is inferred from PickupTime: any value other than
                // DateTime.MinValue counts as a concession pickup.
                TheaterGeofenceEvent talvabexGeofence = new TheaterGeofenceEvent
                {
                    EventType = TheaterGeofenceEventType.ArrivedExited,
                    EmailAddress = confirmation.Email,
                    MovieId = showtime.MovieId,
                    TheaterId = confirmation.Theater.Id,
                    MovieStartDateTime = showtime.StartTime,
                    ConcessionReadyDateTime = confirmation.PickupTime,
                    SnacksInATapPurchase = confirmation.PickupTime != DateTime.MinValue,
                    MovieName = showtime.Title,
                    ShowtimeId = showtime.ShowTimeId,
                    GeoFenceRadiusMeters = MobileApp.Instance.Settings.GeoFenceRadiusMeters,
                    GeofenceShowtimeWindowMinutes = MobileApp.Instance.Settings.GeofenceShowtimeWindowMinutes,
                    Latitude = confirmation.Theater.Latitude,
                    Longitude = confirmation.Theater.Longitude,
                };

                // This id serves as the region identifier, the prefix of the Preferences keys, and
                // the cache lookup key. Duplicate detection only works if the same event always
                // produces the same id.
                string geofenceIdentifier = talvabexGeofence.GetTrackingId();

                MobileApp.Instance.TraceInfo("GEOFENCE", $"GeoFence Identifier Generated: {geofenceIdentifier}", "GeofenceTracer.txt");

                //Since OS might restart the app, check if we already registered this event so we dont monitor multiple times and receive extra enter/exits events
                var monitoredRegions = await geofenceManager.GetMonitoredGeofenceRegions();
                MobileApp.Instance.TraceInfo("GEOFENCE", $"GeoFence Regions: {monitoredRegions}", "GeofenceTracer.txt");
                // Skipping a region that is already monitored avoids doubled enter and exit events
                // when registration runs again for the same ticket, for example after the app
                // restarts.
                if (monitoredRegions.Any(g => g.Identifier == geofenceIdentifier))
                {
                    MobileApp.Instance.TraceInfo("GEOFENCE", $"GeoFence Duplicated, skipping generation", "GeofenceTracer.txt");
                    return;
                }
                
                var theater = confirmation.Theater;

                Position position = new Position((double)theater.Latitude, (double)theater.Longitude);

                MobileApp.Instance.TraceInfo("GEOFENCE", $"Ticket Theater Coordinates {theater.Latitude} , {theater.Longitude}", "GeofenceTracer.txt");
                
                //We'll save the lat/lng in persistant storage so when the app is killed we can genberate the geofeneces again
                Preferences.Set($"{geofenceIdentifier}_latitude", position.Latitude);
                Preferences.Set($"{geofenceIdentifier}_longitude", position.Longitude);

                //Theater position Radius
                var radius = Distance.FromMeters(MobileApp.Instance.Settings.GeoFenceRadiusMeters);

                //Will monitor for whenever we enter or exit the geofence area.
                GeofenceRegion geofenceRegion = new GeofenceRegion(
                geofenceIdentifier,
                position,
                radius)
                {
                    NotifyOnEntry = true,
                    NotifyOnExit = true,
                    SingleUse = false
                };

                // Monitoring starts only when access is reported as Available. The event is still
                // cached below even when access is not granted.
                if (await geofenceManager.RequestAccess() == AccessState.Available)
                {
                    MobileApp.Instance.TraceInfo("GEOFENCE", $"About to start geofence monitoring for identifier {geofenceIdentifier}.", "GeofenceTracer.txt");
                    await geofenceManager.SmartStartMonitoring(geofenceRegion, talvabexGeofence);
                    MobileApp.Instance.TraceInfo("GEOFENCE", $"Geofence monitoring started for identifier {geofenceIdentifier}.", "GeofenceTracer.txt");
                }

                //To avoid senseles event reactions, we'll set the CacheExpiration to the moment thathe geofence event wouldnt make sense
                var cacheExpiration = showtime.StartTime.AddMinutes(MobileApp.Instance.Settings.GeofenceShowtimeWindowMinutes) - DateTime.Now;

                MobileApp.Instance.TraceInfo("GEOFENCE", $"Geofence event Cache expiration set to: {cacheExpiration} for identifier {geofenceIdentifier}", "GeofenceTracer.txt");

                
                _dataService.SaveToCollection("GEOFENCE_EVENTS", talvabexGeofence, cacheExpiration);
                _dataService.SaveGeofenceTheaterEvent(geofenceIdentifier, talvabexGeofence, cacheExpiration);

                // The cache is read back only so the result can be traced. First throws when no
                // entry matches the id, and the catch below logs that.
                var geofencesEventsCache = _dataService.GetCache<List<TheaterGeofenceEvent>>("GEOFENCE_EVENTS");
                
                if (geofencesEventsCache != null)
                {
                    var savedGeofenceInCache = geofencesEventsCache.First(geofence => geofence.GetTrackingId() == geofenceIdentifier);
                    MobileApp.Instance.TraceInfo("GEOFENCE", $"Geofence event Cache saved: {geofencesEventsCache} for identifier {geofenceIdentifier}", "GeofenceTracer.txt");
                }
            }
            catch (Exception e)
            {
                // The trace file records only the inner exception, while LogException receives the
                // full exception.
                MobileApp.Instance.TraceInfo("GEOFENCE", $"Error. {e.InnerException}", "GeofenceTracer.txt");
                MobileApp.Instance.LogException(e);
            }
        }

        /// <summary>
        /// Fills an empty description in place on the model object. Signed-in purchases get
        /// PurchaseDescriptionFallback, signed-out purchases get
        /// PurchaseDescriptionSignedOutFallback, and refunds get RefundDescriptionFallback. It
        /// assumes TicketConfirmationViewModel is set and checks only its inner confirmation.
        /// </summary>
        private void FixBlankConfirmationDescription()
        {
            if (TicketConfirmationViewModel.TicketConfirmation == null)
            {
                return;
            }

            if (string.IsNullOrWhiteSpace(TicketConfirmationViewModel.TicketConfirmation.ConfirmationDescription))
            {
                TicketConfirmationViewModel.TicketConfirmation.ConfirmationDescription = !TicketConfirmationViewModel.TicketConfirmation.IsRefund ? (Account.Instance.IsLoggedIn ? PurchaseDescriptionFallback : PurchaseDescriptionSignedOutFallback) : RefundDescriptionFallback;
            }
        }

        /// <summary>
        /// Runs only after a purchase, before the confirmation view model is built. It fills ad
        /// attributes only when the SDK reports itself enabled and a confirmation is present. Food
        /// items count as available when any showtime has at least one concession item. Errors are
        /// logged and the ad stays hidden.
        /// </summary>
        private async Task ShowAldevikAd(TicketConfirmation ticketConfirmation)
        {
            try
            {
                var aldevikSDKHelper = new AldevikSDKHelper(Scope);
                if (await aldevikSDKHelper.IsAldevikSDKEnabled())
                {
                    bool areFoodItemsAvailable = false;
                    if (ticketConfirmation != null)
                    {
                        areFoodItemsAvailable = ticketConfirmation.Showtimes.Any(showtimes => showtimes.ConcessionItems != null && showtimes.ConcessionItems.Count > 0);
                        Attributes = aldevikSDKHelper.GetTicketPurchaseAttributes(ticketConfirmation, areFoodItemsAvailable);
                        ShowAldevikAdView = Attributes.Count > 0;
                    }
                }
            }
            catch (Exception e)
            {
                MobileApp.Instance.LogException(e);
            }

        }

        #region Commands

        /// <summary>
        /// Fetches the confirmation by email and id. A null Data or a Confirmation of 0 is treated
        /// as not found: an alert is shown that closes the page. On success it builds the view
        /// model, saves it locally, sets the bulletin, description and theater, runs the
        /// post-purchase steps, and sets the theater instructions. The finally block always
        /// dismisses the progress indicator, clears IsBusy, refreshes all properties and marks the
        /// load finished.
        /// </summary>
        public async Task LoadTicketConfirmation()
        {
            BaseResponse<TicketConfirmation> response = null;
            try
            {
                IsBusy = true;
                ServiceCallException = null;
                TicketConfirmationLoaded = false;

                ShowProgress("Loading...");

                response = await new CustomerClient().ConfirmationAsync(EmailId, ConfirmationId);
                if (MobileApp.Instance.Settings.EnableDigitalFestivalPasses)
                {
                    // Read here so that BackToSeries has the special event id even when this is
                    // not a purchase completion.
                    _specialEventId = Account.Instance.CustomerSpecialEventInfo?.SpecialEventId ?? 0;
                }

                // Cleared before the result is examined, so a successful retry removes the error
                // layout left by an earlier failure.
                ShowLoadErrorLayout = false;

                if (response.Data != null)
                {
                    if (response.Data.Confirmation != 0)
                    {
                        if (PurchaseCompletion)
                        {
                            await ShowAldevikAd(response.Data);
                        }

                        // Built from the same server object whose copy is saved locally on the
                        // next line, so the screen and the local copy match.
                        ConfirmationViewModel = response.Data.ToViewModel(Scope, false);
                        Account.Instance.SaveTicketConfirmationLocally(response.Data);

                        if (response.Data.Bulletin != null)
                        {
                            TicketBulletin?.Stop();
                            TicketBulletin = new BulletinViewModel(Scope,null)
                            {
                                TalvabexBulletin = response.Data.Bulletin,
                                OnlyContent = true,
                            };
                        }

                        FixBlankConfirmationDescription();
                        TheaterViewModel = TheaterViewModel.FromBasicTheater(Scope, response.Data.Theater);

                        // The account summary refresh runs first, so HasDFBPasses and the special
                        // event lookup below read values obtained after that refresh.
                        if (PurchaseCompletion)
                        {
                            await Account.Instance.RefreshAccountSummary(false);

                            MCPProgessInformation(TicketConfirmationViewModel.TicketConfirmation);

                            foreach (var showtime in TicketConfirmationViewModel.Showtimes)
                            {
                                // One message is sent per showtime. An order with two showtimes of
                                // the same movie sends the same MovieId twice.
                                WeakReferenceMessenger.Default.Send(new TicketPurchasedMessage(showtime.Showtime.MovieId));
                            }

                            if(MobileApp.Instance.Settings.EnableDigitalFestivalPasses && (TicketConfirmationViewModel.TicketConfirmation.IsSpecialEvent))
                            {
                                ShowOscarsMovieWeekSection = TicketConfirmationViewModel.TicketConfirmation.IsSpecialEvent;
                                SpecialEventConfirmation specialEventConfirmation = await Account.Instance.GetSpecialEventConfirmation(TicketConfirmationViewModel.TicketConfirmation.Confirmation);
                                
                                if (specialEventConfirmation != null)
                                {
                                    IsOscarsMoviePassPurchase = true;
                                    HasDFBPurchases = Account.Instance.HasDFBPasses;
                                    OscarMovieImageUrl = specialEventConfirmation.CustomerSpecialEventInfo.ImageUrl;
                                    SectionTitle = specialEventConfirmation.CustomerSpecialEventInfo.SpecialEventName;
                                    TheaterName = specialEventConfirmation.CustomerSpecialEventInfo.TheaterName;
                                    TotalPasses = specialEventConfirmation.CustomerSpecialEventInfo.PassQuantity > 1 ? $"{specialEventConfirmation.CustomerSpecialEventInfo.PassQuantity} Passes" : $"{specialEventConfirmation.CustomerSpecialEventInfo.PassQuantity} Pass";
                                }
                                else
                                {
                                    IsOscarsMoviePassPurchase = false;
                                }

                                OscarsMovieWeekButtonText = TicketConfirmationViewModel.TicketConfirmation.SpecialEvent.CTAText;
                                OscarsMovieWeekImageUrl = TicketConfirmationViewModel.TicketConfirmation.SpecialEvent.SpecialEventBackgroundImage;
                                OscarsMovieWeekTitle = TicketConfirmationViewModel.TicketConfirmation.SpecialEvent.Title;
                                OscarsMovieWeekBody = TicketConfirmationViewModel.TicketConfirmation.SpecialEvent.Body;
                            }

                            // CustomerId is the account id, or "Guest" when signed out. "Purchase
                            // Completed" holds the amount rounded with decimal Math.Round, which
                            // rounds halves to even: 23.50 becomes 24 and 22.50 becomes 22. A
                            // missing amount becomes 0.
                            Dictionary<string, string> analisticsEvent = new Dictionary<string, string>();

                            if (Account.Instance.IsLoggedIn)
                            {
                                analisticsEvent.Add("CustomerId", Account.Instance.Customer.Id.ToString());
                            }
                            else
                            {
                                analisticsEvent.Add("CustomerId", "Guest");
                            }

                            analisticsEvent.Add("TotalTransactionAmount", TicketConfirmationViewModel.TicketConfirmation?.Amount.ToString());
                            analisticsEvent.Add("Purchase Completed",
                                Math.Round(TicketConfirmationViewModel.TicketConfirmation?.Amount ?? 0m).ToString());
                            Analytics.MeasureEvent("Purchase", analisticsEvent);
                            Analytics.MeasureECommerce(ECommerceHelper.CreateECommerceTransaction(response.Data));

                            // Not awaited, so the load continues while the Facebook call runs.
                            _facebook?.PurchaseCompletedAsync(response.Data);
                            
                            //Inform the service that purchase has been completed
                            Scope.TryResolve(out IRatingMgr ratingMgr);

                            if (ratingMgr != null)
                            {
                                await ratingMgr.PurchaseComplete();
                            }

                            // The flag is written by CheckPermissions once the user grants
                            // background location. RegisterConfirmationGeofence still verifies the
                            // live permission itself.
                            bool backgroundLocationPermission =
                                      Preferences.Get("userAllowedSecondLocationPermission", false);

                            MobileApp.Instance.TraceInfo("GEOFENCE", $"Background Location Enabled: {backgroundLocationPermission}", "GeofenceTracer.txt");

                            if (backgroundLocationPermission)
                            {
                                await RegisterConfirmationGeofence(TicketConfirmationViewModel.TicketConfirmation);
                            }

                            TrackTealiumPageEvents();
                        }

                        if (!string.IsNullOrEmpty(TicketConfirmationViewModel.TicketConfirmation?.TheaterSpecificInstructions?.Description) &&
                            !string.IsNullOrEmpty(TicketConfirmationViewModel.TicketConfirmation?.TheaterSpecificInstructions?.Title))
                        {
                            HasTheaterSpecificInstructions = true;
                            TheaterSpecificInstructions = TicketConfirmationViewModel.TicketConfirmation.TheaterSpecificInstructions.Description;
                            TheaterSpecificTitle = TicketConfirmationViewModel.TicketConfirmation.TheaterSpecificInstructions.Title;
                        }
                        else
                        {
                            HasTheaterSpecificInstructions = false;
                        }
                    }
                    else
                    {
                        ShowAlert("Load Ticket Confirmation", "Unable to load Ticket Confirmation at this time.", "OK", () => { Close(); });
                    }
                }
                else
                {
                    ShowAlert("Load Ticket Confirmation", "Unable to load Ticket Confirmation at this time.", "OK", () => { Close(); });
                }

                response = null;
            }
            catch (Exception ex)
            {
                // Kept for the error layout. After a purchase, the user can retry through
                // RetryLoadTicketConfirmation; other loads report the error through
                // HandleException.
                ServiceCallException = ex;
                
                if (PurchaseCompletion)
                {
                    ShowLoadErrorLayout = true;
                }
                else
                {
                    HandleException(ex, "Loading Ticket Confirmation", true);
                }
            }
            finally
            {
                DismissProgress();
                IsBusy = false;
                RaiseAllPropertiesChanged();
                TicketConfirmationLoaded = true;
            }
        }

        /// <summary>
        /// Shows the tier progress panel only for a message with both a title and a description,
        /// and copies the message only in that case.
        /// </summary>
        private void MCPProgessInformation(TicketConfirmation ticketConfirmation)
        {
            ShowMCPProgressPanel = HasTierProgressMessage(ticketConfirmation);
            
            if (ShowMCPProgressPanel)
            {
                MCPSubscriptionsTierProgressMessage = ticketConfirmation?.SubscriptionsTierProgressMessage;
            }
        }
        public ICommand RetryLoadTicketConfirmation { get; protected set; }

        /// <summary>
        /// Runs the same full load again, including the post-purchase steps when PurchaseCompletion
        /// is still true.
        /// </summary>
        private async Task RetryLoadTicketConfirmationHandler()
        {
            await LoadTicketConfirmation();
        }

        public ICommand ShowDetailCommand { get; protected set; }

        /// <summary>
        /// Opens the detail page for the currently loaded confirmation, which must already be set.
        /// </summary>
        private async Task ShowDetailHandler()
        {
            await Navigate<TicketConfirmationDetailViewModel, TicketConfirmationDetailViewModel.Parameters>(new TicketConfirmationDetailViewModel.Parameters
            {
                TicketConfirmation = TicketConfirmationViewModel.TicketConfirmation
            }, true);
        }

        public ICommand RefundCommand { get; protected set; }

        /// <summary>
        /// With the refund web view enabled, it opens the in-app refund page for the confirmation
        /// and its first showtime id, which is null when there is no showtime. It pushes onto the
        /// current modal stack when one is open and opens a new modal otherwise. With the setting
        /// off, it opens the refund URL externally, broadcasts TicketRefundMessage and closes this
        /// page.
        /// </summary>
        private async Task RefundHandler()
        {
            if (MobileApp.Instance.Settings.EnableRefundWebView)
            {
                if (TicketConfirmationViewModel.TicketConfirmation == null)
                {
                    return;
                }

                var firstShowtime = TicketConfirmationViewModel.TicketConfirmation?.Showtimes?.FirstOrDefault();

                var refundTicketsParam = new RefundTicketsViewModel.Parameters
                {
                    ConfirmationNumber = TicketConfirmationViewModel.TicketConfirmation.Confirmation,
                    ShowtimeId = firstShowtime?.ShowTimeId.ToString()
                };

                if (InModalNavigation)
                {
                    await Navigate<RefundTicketsViewModel, RefundTicketsViewModel.Parameters>(refundTicketsParam, true);
                }
                else
                {
                    await NavigateModal<RefundTicketsViewModel, RefundTicketsViewModel.Parameters>(refundTicketsParam, true);
                }
            }
            else
            {
                await Browser.OpenAsync(MobileApp.Instance.Settings.RefundTicketsURL, BrowserLaunchMode.External);
                WeakReferenceMessenger.Default.Send(new TicketRefundMessage());
                await Close();
            }
        }

        public ICommand QRCodeSelectedCommand { get; protected set; }

        /// <summary>
        /// Does nothing for refunds. It opens the barcode scan page for the first showtime, using 0
        /// and a null date when there is none, and passes an empty mini-showtime list along with
        /// the current brightness flag. Whether it navigates within a modal or opens a new one
        /// depends on NavigationService.ModalNavigationExists.
        /// </summary>
        private async Task QRCodeSelectedHandler()
        {
            if (!TicketConfirmationViewModel.IsRefund)
            {
                var firstShowtime = TicketConfirmationViewModel.Showtimes.FirstOrDefault();
                var showtimes = new List<ConfirmationShowtimeMiniViewModel>();
                var barcodeParams = new TicketBarcodeScanViewModel.Parameter
                {
                    ConfirmationNumber = TicketConfirmationViewModel.TicketConfirmation.Confirmation,
                    OrderNumber = TicketConfirmationViewModel.TicketConfirmation.OrderNumber,
                    ShowTimeId = firstShowtime?.Showtime.ShowTimeId ?? 0,
                    ShowtimeDate = firstShowtime?.Showtime.StartTime,
                    ConfirmationShowtimeMiniViewModels = showtimes,
                    SelectedTicketType = TicketBarcodeScanViewModel.TicketType.MovieTicket,
                    HoldScreenBrightness = BrightenScreen

                };

                if (NavigationService.ModalNavigationExists)
                {
                    await Navigate<TicketBarcodeScanViewModel, TicketBarcodeScanViewModel.Parameter>(barcodeParams, true);
                }
                else
                {
                    await NavigateModal<TicketBarcodeScanViewModel, TicketBarcodeScanViewModel.Parameter>(barcodeParams, true);
                }
            }
        }

        public ICommand TermsAndConditionsCommand { get; protected set; }

        /// <summary>
        /// Opens the app terms URL from settings in the about detail page.
        /// </summary>
        private Task TermsAndConditionsHandler()
        {
            return Navigate<AboutDetailViewModel, AboutDetailViewModel.Parameters>(new AboutDetailViewModel.Parameters
            {
                AboutUrl = MobileApp.Instance.Settings.AppTermsConditionsUrl,
                AboutTitle = "Terms and Conditions"
            }, true);
        }

        /// <summary>
        /// Returns a fixed kill-switch bulletin whose content comes from literal text, not from
        /// server data.
        /// </summary>
        private Bulletin CreateMockBulletin()
        {
            return new Bulletin
            {
                Type = BulletinType.KillSwitch,
                Title = "Movies Contact-Free!",
                Description = "Simply scan your QR code at the ticket podium. Pay with your phone at the concession stand plus Lanrovo Movie Rewards members can get their receipt digitally.",
                CTAButtonText = "Learn More",
                CTAButtonLinkUrl = "https://www.movietheater.example"
            };
        }
        
        public ICommand LearnMoreCommand { get; }

        /// <summary>
        /// Opens the configured more-info URL in a basic web view.
        /// </summary>
        private async Task LearnMore()
        {
            var bwvModel = new BasicWebViewModel.Parameters() { WebUrl = MobileApp.Instance.Settings.McpMoreInfoURL };
            await Navigate<BasicWebViewModel, BasicWebViewModel.Parameters>(bwvModel, true);
        }

        /// <summary>
        /// Returns true only when a message exists and both its title and its description are
        /// non-blank. A null confirmation returns false.
        /// </summary>
        private bool HasTierProgressMessage(TicketConfirmation ticketConfirmation)
        {
            if(ticketConfirmation?.SubscriptionsTierProgressMessage != null)
            {
                return !string.IsNullOrWhiteSpace(ticketConfirmation?.SubscriptionsTierProgressMessage?.Title) && !string.IsNullOrWhiteSpace(ticketConfirmation?.SubscriptionsTierProgressMessage?.Description);
            }
            
            return false;
        }

        public ICommand BackToSeriesCommand { get; }

        /// <summary>
        /// Opens the passes page for _specialEventId, which is 0 when nothing was loaded. It pushes
        /// when already in a modal and opens a modal otherwise.
        /// </summary>
        private async Task BackToSeries()
        {
            var modal = new DFBOscarWeekPassesViewModel.Parameters
            {
                SpecialEventId = _specialEventId,
            };

            if (InModalNavigation)
            {
                await Navigate<DFBOscarWeekPassesWebViewModel, DFBOscarWeekPassesViewModel.Parameters>(modal, true);
            }
            else
            {
                await NavigateModal<DFBOscarWeekPassesWebViewModel, DFBOscarWeekPassesViewModel.Parameters>(modal, true);
            }
        }

        /// <summary>
        /// Does nothing when no IAppleWallet is registered. Otherwise it passes the confirmation
        /// id, email and this view model to the wallet. Failures are reported through
        /// HandleException.
        /// </summary>
        private async Task AddToWallet()
        {
            try
            {
                if (Scope.TryResolve(out IAppleWallet passbook))
                {
                    await passbook.AddToPassbook(ConfirmationId, EmailId, this);
                }
            }
            catch (Exception ex)
            {
                HandleException(ex, "Error Attempting to add ticket to wallet.");
            }
        }
        
        #region MFA

        /// <summary>
        /// enroll in MFA
        /// </summary>
        private MFAEnableCardViewModel.Parameter GetMFAEnableCardViewModelParameter()
        {
            // Builds the chain of steps that MFA enrollment follows. Agreeing to MFA opens the
            // verify page in enrollment mode, and completing verification opens the MFA
            // confirmation page without the manage-devices button. Initialize hands this chain to
            // the MFA card.
            var mfaEnrollmentViewModelParameters = new MFAEnrollmentViewModel.Parameters()
            {
                AgreeToMFACompletionHandler = async () =>
                {
					// Enrollment mode tells the verify page that it runs as part of setting up
					// MFA, and its completion handler moves on to the confirmation page.
					var parameter = new MFAVerifyViewModel.Parameters()
					{
						verifyMode = MFAVerifyMode.DuringEnrollment,
						CompletionHandler = async () =>
						{
							var parameter = new MFAConfirmationViewModel.Parameters()
							{
								ShowManageDevicesButton = false
							};
							await Navigate<MFAConfirmationViewModel, MFAConfirmationViewModel.Parameters>(
								parameter,
								true);
						
						}
					};
                    // Pushes the verify page onto the current modal stack when one is open and
                    // opens a new modal otherwise, the same choice the refund and series commands
                    // make.
                    if (InModalNavigation)
                    {
                        await Navigate<MFAVerifyViewModel, MFAVerifyViewModel.Parameters>(parameter, true);
                    }
                    else
                    {
                        await NavigateModal<MFAVerifyViewModel, MFAVerifyViewModel.Parameters>(parameter, true);
                    }
				}
            };
            
            // Wraps the enrollment parameters in the shape MFAEnableCardViewModel.Prepare expects.
            return new MFAEnableCardViewModel.Parameter()
            {
                MFAEnrollmentViewModelParameters = mfaEnrollmentViewModelParameters
            };
        }
        #endregion MFA
    }
    #endregion
}
