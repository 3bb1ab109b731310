/*
 * Shows a food-and-drink order's QR code with its showtime, theater and item summary. Prepare
 * copies its data from a showtime view model, from a concession confirmation view model, or from
 * both; the confirmation is read second, so its values win. Prepare then raises every property,
 * because most of them are computed or have auto setters that raise nothing. Initialize, run after
 * Prepare, builds the QR image from the confirmation number text. Pickup or delivery to the seat
 * is decided only from whether the order number and the delivery message are empty.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Input;
using static Lanrovo.Mobile.Forms.ViewModels.TicketConfirmationViewModel;
using Autofac;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.Extensions;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class ConcessionsBarcodeScanViewModel : TalvabexViewModel<ConcessionsBarcodeScanViewModel.Parameter>
    {
        public ObservableCollection<ConfirmationConcessionItemViewModel> ConcessionItems
        {
            get
            {
                return _concessionItems;
            }
            set
            {
                SetProperty(ref _concessionItems, value);
            }
        }
        public string MainTitle => "Food & Drink Order";
        /// <summary>
        /// Before Prepare copies a start time this formats DateTime's default value.
        /// </summary>
        public string ShowtimeText => _startTime.FormatShowtimeTime() ?? "";
        public string TheaterName { get; protected set; }
        /// <summary>
        /// This decimal text of the confirmation number is also the content of the QR code.
        /// </summary>
        public string ConfirmationIdCaption => _confirmationNumber.ToString();
        public string ConcessionsStringList
        {
            get
            {
                var text = string.Empty;

                if (ConcessionItems == null || ConcessionItems.Count <= 0)
                    return text;

                for (int i = 0; i < ConcessionItems.Count; i++)
                {
                    text += i < ConcessionItems.Count - 1 ? ConcessionItems[i].FormattedLineItemAlt + ", " : ConcessionItems[i].FormattedLineItemAlt;
                }

                return text;
            }
        }
        public string ConcessionFulfillmentMessage
        {
            get;
            protected set;
        }
        public string ConcessionDeliveryMessage
        {
            get;
            protected set;
        }
        /// <summary>
        /// Delivery to the seat shows the show date with the delivery message; pickup orders show
        /// the pickup time; any other order falls back to the showtime start.
        /// </summary>
        public string TimeMessage
        {
            get
            {
                if (IsDeliveryToSeat)
                {
                    return $"{_startTime.DateFormatted()} at {ConcessionDeliveryMessage}";
                }
                else if (HasOrderNumber)
                {
                    return _pickupTime.FormatShowDateLong();
                }
                else return _startTime.FormatShowDateLong();
            }
        }

        /// <summary>
        /// The setter raises the change itself so the image refreshes after Initialize finishes.
        /// </summary>
        public byte[] QrCodeImageBytes
        {
            get => _qrCodeImageBytes;
            set
            {
                _qrCodeImageBytes = value;
                RaisePropertyChanged(nameof(QrCodeImageBytes));
            }
        }

        public bool HasOrderNumber => !String.IsNullOrEmpty(_orderNumber);

        /// <summary>
        /// Delivery to the seat is inferred only from a non-empty delivery message, not from a
        /// fulfillment type.
        /// </summary>
        public bool IsDeliveryToSeat
        {
            get
            {
                if (String.IsNullOrEmpty(ConcessionDeliveryMessage))
                    return false;

                return true;
            }
        }

        public string OrderNumber => _orderNumber;

        public string QRCodeInstructons { get; set; }

        public ICommand CloseModalCommand { get; set; }

        private ObservableCollection<ConfirmationConcessionItemViewModel> _concessionItems = new ObservableCollection<ConfirmationConcessionItemViewModel>();

        private long _confirmationNumber;

        private ConfirmationShowtimeViewModel _showtimeViewModel;

        private ConcessionConfirmationViewModel _concessionsConfirmationViewModel;

        private string _orderNumber = string.Empty;

        private DateTime _startTime;

        private DateTime _pickupTime;

        private IQrCodeService _qrCodeService;

        private byte[] _qrCodeImageBytes;
        public ConcessionsBarcodeScanViewModel(ILifetimeScope scope, IQrCodeService qrCodeService) : base(scope)
        {
            _qrCodeService = qrCodeService;
            CloseModalCommand = SetupAsyncCommand(CloseModalHandler);
        }

        /// <summary>
        /// The instruction text is chosen from the order number alone, before any showtime data is
        /// read. ConcessionItems takes the source's OriginalConcessionItems collection itself, so
        /// the two view models share one instance. A null parameter leaves every field at its
        /// default.
        /// </summary>
        public override void Prepare(Parameter parameter)
        {
            if (parameter != null)
            {
                _confirmationNumber = parameter.ConfirmationNumber;
                _orderNumber = parameter.OrderNumber;

                if (HasOrderNumber)
                {
                    QRCodeInstructons = "Show this to at the counter to pick up your order.";
                }
                else
                {
                    QRCodeInstructons = "Enjoy your movie and we’ll deliver your food to your seats.";
                }

                if (parameter.ShowtimeViewModel != null)
                {
                    _showtimeViewModel = parameter.ShowtimeViewModel;
                    ConcessionItems = _showtimeViewModel.OriginalConcessionItems;
                    _startTime = _showtimeViewModel.Showtime.StartTime;
                    _pickupTime = _showtimeViewModel.ConcessionsPickupTime;
                    ConcessionFulfillmentMessage = _showtimeViewModel.Showtime.ConcessionFulfillmentMessage;
                    ConcessionDeliveryMessage = _showtimeViewModel.Showtime.ConcessionDeliveryMessage;
                    TheaterName = _showtimeViewModel.Theater.Name;
                }
                if (parameter.ConcessionsConfirmationViewModel != null)
                {
                    _concessionsConfirmationViewModel = parameter.ConcessionsConfirmationViewModel;
                    ConcessionItems = _concessionsConfirmationViewModel.OriginalConcessionItems;
                    _startTime = _concessionsConfirmationViewModel.Confirmation.StartTime;
                    _pickupTime = _concessionsConfirmationViewModel.Confirmation.PickupTime;
                    ConcessionFulfillmentMessage = _concessionsConfirmationViewModel.Confirmation.ConcessionFulfillmentMessage;
                    ConcessionDeliveryMessage = _concessionsConfirmationViewModel.Confirmation.ConcessionDeliveryMessage;
                    TheaterName = _concessionsConfirmationViewModel.Theater.Name;
                }
            }

            RaiseAllPropertiesChanged();
        }

        private async Task CloseModalHandler()
        {
            await Close();
        }

        /// <summary>
        /// The QR payload is ConfirmationIdCaption, so Prepare must have set the confirmation
        /// number first; otherwise it encodes "0".
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();

            QrCodeImageBytes = await _qrCodeService.GetQrCodeBytesAsync(ConfirmationIdCaption, 204, 204);
        }

        /// <summary>
        /// Both view model sources are optional; the confirmation and order numbers are used
        /// whichever source is given.
        /// </summary>
        public class Parameter
        {
            public long ConfirmationNumber { get; set; }
            public string OrderNumber { get; set; }
            public ConfirmationShowtimeViewModel ShowtimeViewModel { get; set; }
            public ConcessionConfirmationViewModel ConcessionsConfirmationViewModel { get; set; }
        }
    }
}
