/*
 * Backs a modal that shows today's ticket as a QR code. Prepare stores the confirmation number and
 * showtime view model. Initialize asks the injected QR service for a 204 by 204 image of the
 * confirmation number. The display properties read straight from the stored showtime view model,
 * so they need Prepare to have received one.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using Lanrovo.Mobile.Forms.Services;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class TodaysTicketBarcodeScanViewModel : TalvabexViewModel<TodaysTicketBarcodeScanViewModel.Parameter>
	{
	    private long _confirmationNumber;
		private ConfirmationShowtimeViewModel _showtimeViewModel;
	    private IQrCodeService _qrCodeService;
	    private byte[] _qrCodeImageBytes;

        public string MovieImageUrl => _showtimeViewModel.Showtime.MovieImageUrl;
	    public string MainTitle => _showtimeViewModel.Showtime.Title;
	    /// <summary>
	    /// The h:mm tt format turns a 19:05 start into "Today at 7:05 PM", using the current
	    /// culture's AM/PM designator.
	    /// </summary>
	    public string ShowtimeText => $"Today at {_showtimeViewModel.Showtime.StartTime:h:mm tt}";
	    public string TheaterName => _showtimeViewModel.Theater.Name;
	    public string BarCodeNumber => _confirmationNumber.ToString();
        public string TicketDetailsSummary
	    {
	        get
	        {
                // Adds up Quantity across all ticket lines, so 2 adult and 1 child give 3.
                var ticketCount = _showtimeViewModel.Showtime.Tickets.Sum(confirmationTicket => confirmationTicket.Quantity);
	            // Only counts above one take the plural, so 0 and 1 both read "Ticket".
	            var tickets = ticketCount > 1 ? "Tickets" : "Ticket";
                // Builds three lines, for example "3 Tickets", "Auditorium 5" and then the
                // formatted seats.
                return $"{ticketCount} {tickets}" + 
                       Environment.NewLine +
                       $"Auditorium {_showtimeViewModel.Showtime.AuditoriumNumber}" +
                       Environment.NewLine +
                       $"{_showtimeViewModel.TicketSeatsFormatted}";
	        }
	    }

	    public byte[] QrCodeImageBytes
	    {
	        get { return _qrCodeImageBytes; }
	        set
	        {
	            // Equals compares array references, so a new array with identical bytes still
	            // raises the change.
	            if (Equals(_qrCodeImageBytes, value)) return;
	            _qrCodeImageBytes = value;
	            RaisePropertyChanged(nameof(QrCodeImageBytes));
	        }
	    }

	    private ICommand _closeModalCommand;
		public ICommand CloseModalCommand
		{
			get { return _closeModalCommand; }
			set
			{
				if (Equals(_closeModalCommand, value)) return;
				_closeModalCommand = value;
				RaisePropertyChanged(nameof(CloseModalCommand));
			}
		}

		private async Task CloseModalHandler()
		{
			await Close();
		}

		public TodaysTicketBarcodeScanViewModel(ILifetimeScope scope, IQrCodeService qrCodeService) : base(scope)
		{
		    _qrCodeService = qrCodeService;
			CloseModalCommand = SetupAsyncCommand(CloseModalHandler);
		}

		public override void Prepare(Parameter parameter)
		{
			if (parameter != null)
			{
				_confirmationNumber = parameter.ConfirmationNumber;
				_showtimeViewModel = parameter.ShowtimeViewModel;
			}
		}

        public override async Task Initialize()
		{
			await base.Initialize();
		    // Encodes the confirmation number's decimal digits, which are "0" if Prepare got null.
		    QrCodeImageBytes = await _qrCodeService.GetQrCodeBytesAsync(BarCodeNumber, 204, 204);
		}

		public class Parameter
		{
			public long ConfirmationNumber { get; set; }
			public string OrderNumber { get; set; }
			public ConfirmationShowtimeViewModel ShowtimeViewModel { get; set; }
		}
	}
}
