/*
 * Shows the details of one ticket purchase or refund. Prepare takes the TicketConfirmation from
 * Parameters and builds the confirmation and theater view models from it. It then sets the refund
 * header, fee message, optional bulletin and title, and finally awaits a QR code image for the
 * confirmation number. Until Prepare runs, most display properties read through
 * ConfirmationViewModel with null-conditional access and yield null or fallback values. Initialize
 * records an analytics screen chosen by IsRefund. The QR command opens the barcode scan screen,
 * either pushed onto an open modal stack or as a new modal.
 */
using Autofac;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using CommunityToolkit.Mvvm.ComponentModel;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public partial class TicketConfirmationDetailViewModel : TalvabexViewModel<TicketConfirmationDetailViewModel.Parameters>, ICloseOnSignOut
    {
        /// <summary>
        /// Carries the confirmation into Prepare. A null TicketConfirmation makes Prepare do
        /// nothing, which leaves ConfirmationId at -1 and the view models null.
        /// </summary>
        public class Parameters
        {
            public TicketConfirmation TicketConfirmation { get; set; }
        }

        private IQrCodeService _qrCodeService;
        private long _confirmationId;

        public long ConfirmationId
        {
            get { return _confirmationId; }
            // The setter raises change notification for ConfirmationId alone, not for
            // ConfirmationIdCaption, which formats the same field.
            set { _confirmationId = value; RaisePropertyChanged(nameof(ConfirmationId)); }
        }

        private byte[] _qrCodeImageBytes;
        /// <summary>
        /// Prepare assigns this only after the QR service call completes, so a bound image starts
        /// out null.
        /// </summary>
        public byte[] QrCodeImageBytes
        {
            get { return _qrCodeImageBytes; }
            set { _qrCodeImageBytes = value; RaisePropertyChanged(nameof(QrCodeImageBytes)); }
        }

        private TicketConfirmationViewModel _confirmationViewModel;
        /// <summary>
        /// The refund flag, dates, amount, descriptions and directions below are all read through
        /// this. Its setter notifies only this property.
        /// </summary>
        public TicketConfirmationViewModel ConfirmationViewModel
        {
            get { return _confirmationViewModel; }
            protected set { _confirmationViewModel = value; RaisePropertyChanged(nameof(ConfirmationViewModel)); }
        }

        private TheaterViewModel _theaterViewModel;
        public TheaterViewModel TheaterViewModel
        {
            get => _theaterViewModel;
            protected set { _theaterViewModel = value; RaisePropertyChanged(nameof(TheaterViewModel)); }
        }

        private BulletinViewModel _ticketBulletin;

        public BulletinViewModel TicketBulletin
        {
            get { return _ticketBulletin; }
            set
            {
                SetProperty(ref _ticketBulletin, value);
                // ShowTicketBulletin is derived from TicketBulletin and must be raised with it.
                RaisePropertyChanged(nameof(ShowTicketBulletin));
            }
        }

        public bool ShowTicketBulletin
        {
            get { return TicketBulletin != null; }
        }

        public bool IsPurchase
        {
            get
            {
                // This is the complement of IsRefund, so a missing ConfirmationViewModel counts as
                // a purchase.
                return !(this.ConfirmationViewModel?.TicketConfirmation.IsRefund == true);
            }
        }

        public bool IsRefund
        {
            get
            {
                return this.ConfirmationViewModel?.TicketConfirmation.IsRefund == true;
            }
        }

        public string ConfirmationDescription
        {
            get
            {
                return this.ConfirmationViewModel?.TicketConfirmation?.ConfirmationDescription;
            }
        }

        public string PaymentDescription
        {
            get
            {
                return this.ConfirmationViewModel?.TicketConfirmation?.PaymentDescription;
            }
        }

        /// <summary>
        /// The toolkit generates a RefundHeaderDateString property with change notification from
        /// this field. Prepare fills it from GetRefundDate.
        /// </summary>
        [ObservableProperty]
        private string _refundHeaderDateString;

        public string RefundDateString
		{
			// The format gives the full month name, the day without a leading zero, and a
			// four-digit year. A missing view model or confirmation yields null instead.
			get => ConfirmationViewModel?.TicketConfirmation?.RefundDate.ToString("MMMM d, yyyy");
		}

        public string PurchaseDateString
        {
            get => ConfirmationViewModel?.TicketConfirmation?.TransactionDate.ToString("MMMM d, yyyy");
        }

        public string PurchaseHeaderDateString
        {
            // With no confirmation the null date concatenates to " Purchase".
            get => ConfirmationViewModel?.TicketConfirmation?.TransactionDate.ToString("MMMM d, yyyy") + " Purchase";
        }

        public string PurchaseAmountString
        {
            // "C" formats with the current culture's currency symbol and decimals.
            get => ConfirmationViewModel?.TicketConfirmation?.Amount.ToString("C");
        }

        public string QRCodePanelHeader
        {
            get
            {
                // With no confirmation, IsPurchase is true, so the header falls back to
                // "Confirmation Number".
                if (IsPurchase)
                {
                    return "Confirmation Number";
                }
                else
                {
                    return "Refund Number";
                }
            }
        }

        public string QrCodeDirections
        {
            get
            {
                return this.ConfirmationViewModel?.QrCodeDirections;
            }
        }

        public string ConfirmationIdCaption
        {
            get
            {
                // Before Prepare sets an id, this reads "-1".
                return $"{_confirmationId}";
            }
        }

        private string _concessionFeeMessage;
        public string ConcessionFeeMessage
		{
			get => _concessionFeeMessage;
			set => SetProperty(ref _concessionFeeMessage, value);
		}

        /// <summary>
        /// Only defaults and the command are set here. The confirmation arrives later through
        /// Prepare.
        /// </summary>
        public TicketConfirmationDetailViewModel(ILifetimeScope scope, IQrCodeService qrCodeService) : base(scope)
        {
            Title = "Confirmation";
            // -1 marks a view model that has not been prepared.
            _confirmationId = -1;

            _qrCodeService = qrCodeService;
            QRCodeSelectedCommand = SetupAsyncCommand(QRCodeSelectedHandler);

            AutoTrackTealiumPageView = true;

        }

        /// <summary>
        /// Runs as async void, so callers cannot await it. The QR code is requested after every
        /// other property is set, and a failure there is only logged, which leaves QrCodeImageBytes
        /// null.
        /// </summary>
        public override async void Prepare(Parameters parameter)
        {
            if (parameter.TicketConfirmation != null)
            {
                TicketConfirmation ticketConfirmation = parameter.TicketConfirmation;
                // The confirmation number serves both as the displayed id and as the text encoded
                // in the QR code further down.
                ConfirmationId = parameter.TicketConfirmation.Confirmation;
                ConfirmationViewModel = parameter.TicketConfirmation.ToViewModel(Scope);
                TheaterViewModel = TheaterViewModel.FromBasicTheater(Scope, parameter.TicketConfirmation.Theater);
                // The confirmation is read back through ConfirmationViewModel rather than from the
                // parameter, so the header reflects what ToViewModel exposes.
                RefundHeaderDateString = GetRefundDate(ConfirmationViewModel?.TicketConfirmation);
                // ConfirmationViewModel is read here without a null check, so ToViewModel must
                // return an instance.
                ConcessionFeeMessage = ConfirmationViewModel.GetConcessionFeeMessage;

                // A bulletin view model is built only when the confirmation carries one, and
                // ShowTicketBulletin turns true only in that case.
                if (ticketConfirmation.Bulletin != null)
                {
                    TicketBulletin = new BulletinViewModel(this.Scope, null)
                    {
                        TalvabexBulletin = ticketConfirmation.Bulletin,
                        OnlyContent = true
                    };
                }

                // The title is chosen after ConfirmationViewModel is assigned, because IsRefund
                // reads it.
                if (IsRefund)
                {
                    Title = "Refund Confirmation";
                }
                else
                {
                    Title = "Transaction Details";
                }

                // Only the QR request is guarded, so an exception in the earlier steps escapes
                // this async void method.
                try
                {
                    byte[] barCodeBytes;

                    // The QR code encodes the confirmation number as plain digits, rendered at 175
                    // by 175.
                    barCodeBytes = await _qrCodeService.GetQrCodeBytesAsync(ConfirmationId.ToString(), 175, 175);

                    QrCodeImageBytes = barCodeBytes;
                }
                catch (Exception e)
                {
                    MobileApp.Instance.LogException(e);
                    MobileApp.Instance.TraceError(nameof(TicketConfirmationDetailViewModel), e.ToString());
                }
            }
        }

        /// <summary>
        /// Returns an empty string unless the confirmation is a refund with at least one entry in
        /// Refunds. The date comes from the first refund only.
        /// </summary>
        private string GetRefundDate(TicketConfirmation ticketConfirmation)
        {
            string refund = string.Empty;

            // All three conditions must hold. The null-conditional on Refunds also covers a null
            // confirmation, so a purchase that has refund entries still gives an empty string.
            if (ticketConfirmation?.Refunds != null && ticketConfirmation.Refunds.Count > 0 && ticketConfirmation.IsRefund)
            {
                var refundConfirmation = ticketConfirmation.Refunds.FirstOrDefault();
                // The formatted date is followed by " Refund", in the same date format as
                // RefundDateString.
                refund = refundConfirmation?.RefundDate.ToString("MMMM d, yyyy") + " Refund";
            }

            return refund;
        }

        public override async Task Initialize()
        {
            // Base initialization runs first, so the screen is measured after it completes.
            await base.Initialize();
            // IsRefund reflects whatever ConfirmationViewModel holds at this point. Before Prepare
            // sets it, this always measures TransactionsDetails.
            if (IsRefund)
            {
                Analytics.MeasureScreen(AnalyticsScreenNames.RefundConfirmation);
            }
            else
            {
                Analytics.MeasureScreen(AnalyticsScreenNames.TransactionsDetails);
            }
        }

        public ICommand QRCodeSelectedCommand { get; protected set; }

        /// <summary>
        /// ConfirmationViewModel is used without a null check, so this command assumes Prepare has
        /// already set it.
        /// </summary>
        private async Task QRCodeSelectedHandler()
        {
             // Only the first showtime is passed to the scan screen, so multi-showtime purchases
             // scan against that one.
             var confirmationShowtime = this.ConfirmationViewModel.TicketConfirmation.Showtimes.FirstOrDefault();

            // With no showtimes, ShowTimeId falls back to 0 and ShowtimeDate to null.
            TicketBarcodeScanViewModel.Parameter parameter = new TicketBarcodeScanViewModel.Parameter()
            {
                ConfirmationNumber = ConfirmationViewModel.TicketConfirmation.Confirmation, OrderNumber = ConfirmationViewModel.TicketConfirmation.OrderNumber,
                ShowTimeId = confirmationShowtime?.ShowTimeId ?? 0,
                 ShowtimeDate = confirmationShowtime?.StartTime,
                 SelectedTicketType = TicketBarcodeScanViewModel.TicketType.MovieTicket
            };

            // When a modal stack is already open, push onto it instead of opening a second modal.
            if(NavigationService.ModalNavigationExists == true)
            {
                await Navigate<TicketBarcodeScanViewModel, TicketBarcodeScanViewModel.Parameter>(parameter);
            }
            else
            {
                await NavigateModal<TicketBarcodeScanViewModel, TicketBarcodeScanViewModel.Parameter>(parameter);
            }
        }
    }
}
