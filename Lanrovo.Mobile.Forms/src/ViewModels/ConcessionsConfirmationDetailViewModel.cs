/*
 * Shows the details of one concession purchase or refund confirmation passed in through
 * Parameters. Prepare copies the confirmation into properties, builds the theater view model and
 * an optional bulletin, and sets the title. It then awaits a QR code image for the confirmation
 * number and finally raises change notifications for every property, so the computed strings
 * refresh. Initialize picks the screen to report from IsRefund, which reads the confirmation
 * Prepare stored; while that is still null, the transaction-details screen is reported. Tapping
 * the QR code opens the barcode scan page, filled from the same confirmation.
 */
using System;
using System.Threading.Tasks;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using System.Windows.Input;
using Xamarin.Forms.Internals;
using Autofac;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.Services.Teal;
using Xamarin.Forms;


namespace Lanrovo.Mobile.Forms.ViewModels
{
    [Preserve(AllMembers = true)]
    public class ConcessionsConfirmationDetailViewModel : TalvabexViewModel<ConcessionsConfirmationDetailViewModel.Parameters>, ICloseOnSignOut
    {
        public class Parameters
        {
            public ConcessionConfirmationViewModel ConfirmationViewModel { get; set; }
        }

        private IQrCodeService _qrCodeService;
        /// <summary>
        /// Holds -1 from the constructor until Prepare copies the confirmation number in;
        /// ConfirmationIdCaption reads this field directly.
        /// </summary>
        private long _confirmationId;
        private byte[] _qrCodeImageBytes;
        private ConcessionConfirmationViewModel _confirmationViewModel;
        private TheaterViewModel _theaterViewModel;
        //Bulletins
        BulletinViewModel _SIATBulletin;

        public long ConfirmationId
        {
            get => _confirmationId;
            set
            {
                _confirmationId = value;
                RaisePropertyChanged(nameof(ConfirmationId));
            }
        }

        public byte[] QrCodeImageBytes
        {
            get => _qrCodeImageBytes;
            set
            {
                _qrCodeImageBytes = value;
                RaisePropertyChanged(nameof(QrCodeImageBytes));
            }
        }

        public ConcessionConfirmationViewModel ConfirmationViewModel
        {
            get => _confirmationViewModel;
            protected set
            {
                _confirmationViewModel = value;
                RaisePropertyChanged(nameof(ConfirmationViewModel));
            }
        }

        public TheaterViewModel TheaterViewModel
        {
            get => _theaterViewModel;
            protected set
            {
                _theaterViewModel = value;
                RaisePropertyChanged(nameof(TheaterViewModel));
            }
        }

        public BulletinViewModel SIATBulletin
        {
            get => _SIATBulletin;
            set
            {
                SetProperty(ref _SIATBulletin, value);
                RaisePropertyChanged(nameof(SIATBulletin));
            }
        }

        /// <summary>
        /// Computed from SIATBulletin, and no setter raises a change for it, so the view learns its
        /// value through RaiseAllPropertiesChanged at the end of Prepare.
        /// </summary>
        public bool ShowSIATBulletin
        {
            get => SIATBulletin != null;
        }

        /// <summary>
        /// IsPurchase and IsRefund are always opposites; with no confirmation set, the screen
        /// counts as a purchase.
        /// </summary>
        public bool IsPurchase => ConfirmationViewModel == null || !ConfirmationViewModel.Confirmation.IsRefund;
        public bool IsRefund => ConfirmationViewModel != null &&
                                ConfirmationViewModel.Confirmation.IsRefund;

        /// <summary>
        /// The format spells out the month name and gives the day without a leading zero; with no
        /// confirmation the result is null.
        /// </summary>
        public string RefundDateString => ConfirmationViewModel?.Confirmation?.RefundDate.ToString("MMMM d, yyyy");
        public string PurchaseDateString => ConfirmationViewModel?.Confirmation?.TransactionDate.ToString("MMMM d, yyyy");
        /// <summary>
        /// With no confirmation the null date text concatenates to just " Purchase";
        /// RefundHeaderDateString gives " Refund" the same way.
        /// </summary>
        public string PurchaseHeaderDateString => ConfirmationViewModel?.Confirmation?.TransactionDate.ToString("MMMM d, yyyy") + " Purchase" ;
        public string RefundHeaderDateString => ConfirmationViewModel?.Confirmation?.RefundDate.ToString("MMMM d, yyyy") + " Refund";

        /// <summary>
        /// "C" formats the amount in the current culture's currency style.
        /// </summary>
        public string PurchaseAmountString => ConfirmationViewModel?.Confirmation?.Amount.ToString("C");
        public string TaxAmountString => ConfirmationViewModel?.Confirmation?.Tax.ToString("C");
        public string QRCodePanelHeader => IsPurchase ? "Confirmation Number" : "Refund Number";
        public string QrCodeDirections => ConfirmationViewModel?.QrCodeDirections;

        public string ConfirmationIdCaption => $"{_confirmationId}";

        /// <summary>
        /// Only a fee above zero shows the fee row; zero, negative or no confirmation hides it.
        /// </summary>
        public bool ShowConcessionsDeliveryFee =>
            ConfirmationViewModel == null ? false : ConfirmationViewModel.Confirmation.ConcessionsDeliveryFee > 0;

        public bool ShowCouponInfo =>
            ConfirmationViewModel == null ? false : ConfirmationViewModel.Confirmation.Coupons.Count > 0;

        public decimal ConcessionsDeliveryFee =>
            ConfirmationViewModel == null ? 0 : ConfirmationViewModel.Confirmation.ConcessionsDeliveryFee;

        public ConcessionsConfirmationDetailViewModel(ILifetimeScope scope, IQrCodeService qrCodeService) : base(scope)
        {
            Title = "Confirmation";
            _confirmationId = -1;
            _qrCodeService = qrCodeService;
            QRCodeSelectedCommand = SetupAsyncCommand(QRCodeSelectedHandler);
            AutoTrackTealiumPageView = true;
        }

        /// <summary>
        /// Does nothing when no confirmation is passed, leaving every property at its default.
        /// </summary>
        public override async void Prepare(ConcessionsConfirmationDetailViewModel.Parameters parameter)
        {
            if (parameter.ConfirmationViewModel != null)
            {
                ConfirmationViewModel = parameter.ConfirmationViewModel;
                // This number is both the caption and the QR code payload.
                ConfirmationId = ConfirmationViewModel.Confirmation.Confirmation;

                TheaterViewModel = TheaterViewModel.FromBasicTheater(Scope, ConfirmationViewModel.Theater);
                if (ConfirmationViewModel.Confirmation.Bulletin != null)
                {
                    // Created only when the confirmation carries a bulletin; otherwise
                    // SIATBulletin stays null and ShowSIATBulletin is false.
                    SIATBulletin = new BulletinViewModel(Scope, null)
                    {
                        TalvabexBulletin = ConfirmationViewModel.Confirmation.Bulletin,
                        OnlyContent = true
                    };
                }

                if (IsRefund)
                {
                    Title = "Refund Confirmation";
                }
                else
                {
                    Title = "Transaction Details";
                }

                try
                {
                    // Encodes the confirmation number as decimal text in a 175 by 175 image.
                    var qrCodeBytes = await _qrCodeService.GetQrCodeBytesAsync(ConfirmationId.ToString(), 175, 175);
                    QrCodeImageBytes = qrCodeBytes;
                }
                catch (Exception e)
                {
                    // A failed fetch is logged and QrCodeImageBytes keeps its earlier value, so
                    // the rest of the page still shows.
                    MobileApp.Instance.LogException(e);
                    MobileApp.Instance.TraceError(nameof(ConcessionsConfirmationDetailViewModel), e.ToString());
                }
                finally
                {
                    // Runs whether or not the QR fetch succeeded, so the dates, amounts and flags
                    // computed from the confirmation reach the view.
                    RaiseAllPropertiesChanged();
                }
            }
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            if (IsRefund)
            {
                Analytics.MeasureScreen(AnalyticsScreenNames.RefundConfirmation);
            }
            else
            {
                Analytics.MeasureScreen(AnalyticsScreenNames.TransactionsDetails);
                // Tealium tracking happens only in the purchase branch.
                TealiumService.TrackViewEventByPageName("transaction details");
            }
        }

        #region Commands

        public ICommand QRCodeSelectedCommand { get; protected set; }

        private async Task QRCodeSelectedHandler()
        {
            // Reads the confirmation without null checks, so the command expects Prepare to have
            // stored one.
            var param = new TicketBarcodeScanViewModel.Parameter
            {
                ConfirmationNumber = ConfirmationViewModel.Confirmation.Confirmation,
                OrderNumber = ConfirmationViewModel.Confirmation.OrderNumber,
                SelectedTicketType = TicketBarcodeScanViewModel.TicketType.SIATTicket,
                ShowtimeDate = ConfirmationViewModel.Confirmation.StartTime,
                ShowTimeId = ConfirmationViewModel.Confirmation.ShowTimeId,
            };
            await Navigate<TicketBarcodeScanViewModel, TicketBarcodeScanViewModel.Parameter>(param);
        }
        #endregion
    }
}
