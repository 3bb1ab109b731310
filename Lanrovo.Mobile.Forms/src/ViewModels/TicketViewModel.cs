/*
 * Holds the display data for one ticket: showtime, theater, confirmation and order numbers, and QR
 * code image bytes. The QR code service is resolved from the Autofac scope once, in the
 * constructor. ShowtimeText and BarCodeNumber are recomputed on each read. Setting the showtime
 * mini view model also copies its movie title into MainTitle.
 */
using System;
using Autofac;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.Services;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class TicketViewModel : TalvabexViewModel
    {
        public IQrCodeService QRCodeService { get; set; }
        public string MainTitle { get; set; }

        /// <summary>
        /// Recomputed from StartTime on each read rather than stored.
        /// </summary>
        public string ShowtimeText => StartTime.FormatShowtime();
        public string TheaterName { get; set; }
        public int ShowtimeId { get; set; }
        public DateTime StartTime { get; set; }


        private long _confirmationNumber;
        public long ConfirmationNumber
        {
            get => _confirmationNumber;
            set
            {
                _confirmationNumber = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// Starts empty rather than null, so bindings read a string before any order number is set.
        /// </summary>
        private string _orderNumber = string.Empty;
        public string OrderNumber
        {
            get => _orderNumber;
            set
            {
                _orderNumber = value;
                RaisePropertyChanged();
            }
        }

        private byte[] _qrCodeImageBytes;
        public byte[] QrCodeImageBytes
        {
            get
            {
                return _qrCodeImageBytes;
            }
            set
            {
                _qrCodeImageBytes = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// Derived from ConfirmationNumber on each read; for example, 12345 gives "12345".
        /// </summary>
        public string BarCodeNumber => ConfirmationNumber.ToString();

        private ConfirmationShowtimeMiniViewModel _confirmationShowtimeMiniViewModel;
        public ConfirmationShowtimeMiniViewModel ConfirmationShowtimeMiniViewModel
        {
            get => _confirmationShowtimeMiniViewModel;
            set
            {
                _confirmationShowtimeMiniViewModel = value;
                // The null-conditional lets a null assignment clear MainTitle instead of throwing.
                // MainTitle is an auto-property, so its change notice is raised by hand below.
                MainTitle = _confirmationShowtimeMiniViewModel?.MovieTitle;
                RaisePropertyChanged();
                RaisePropertyChanged(nameof(MainTitle));
            }
        }


        public TicketViewModel(ILifetimeScope scope) : base(scope)
        {
            QRCodeService = scope.Resolve<IQrCodeService>();
        }
    }
}
