using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Autofac;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    /// <summary>
    /// One showtime of a ticket order in the QR carousel: the movie still, title, time and
    /// theater, the seats, and a QR code built from the confirmation number that the theater
    /// scans.
    /// </summary>
    public class MovieTicketViewModel : TicketViewModel, ITalvabexViewModel<MovieTicketViewModel.Parameter>
    {
        private const int QrCodeSize = 204;

        public MovieTicketViewModel(ILifetimeScope scope) : base(scope)
        {
            MainTitle = "Movie Ticket";
        }

        /// <summary>
        /// The wide still of the movie; the poster stands in when the movie has no still.
        /// </summary>
        public string MovieStillLargeImageUrl
        {
            get
            {
                var mini = ConfirmationShowtimeMiniViewModel;
                if (mini == null)
                {
                    return null;
                }
                return string.IsNullOrWhiteSpace(mini.MovieStillLargeImageUrl) ? mini.MovieImageUrl : mini.MovieStillLargeImageUrl;
            }
        }

        /// <summary>
        /// One line each for the ticket count, the auditorium, the seats and, for VR sessions, the
        /// arrival instructions; blank parts are left out. For example "2 Tickets", "Auditorium 7",
        /// "F10, F11".
        /// </summary>
        public string TicketDetailsSummary
        {
            get
            {
                var mini = ConfirmationShowtimeMiniViewModel;
                if (mini == null)
                {
                    return string.Empty;
                }

                var lines = new List<string> { mini.TotalTicketsDesc };
                if (!string.IsNullOrWhiteSpace(mini.AuditoriumCaption))
                {
                    lines.Add(mini.AuditoriumCaption);
                }
                if (!string.IsNullOrWhiteSpace(mini.TicketsSeatSummary))
                {
                    lines.Add(mini.TicketsSeatSummary);
                }
                if (mini.ShowSpecialInstructions)
                {
                    lines.Add(mini.SpecialInstructions);
                }
                return string.Join(Environment.NewLine, lines);
            }
        }

        /// <summary>
        /// Members with subscription benefits get the black Movie Club banner under their ticket,
        /// everyone else the red Lanrovo banner. The template turns true into a black background
        /// and false into the red one.
        /// </summary>
        public bool LottieBackground => Account.Instance.HasSubscriptionBenefits;

        public string LottieImage => LottieBackground ? "Banners/MovieClubBlackBanner.json" : "Banners/RedLanrovoBanner.json";

        public void Prepare(Parameter parameter)
        {
            if (parameter != null)
            {
                ConfirmationNumber = parameter.ConfirmationNumber;
                ShowtimeId = parameter.ShowtimeId;

                if (parameter.ConfirmationShowtimeMiniViewModel != null)
                {
                    // The setter also takes the movie title as MainTitle.
                    ConfirmationShowtimeMiniViewModel = parameter.ConfirmationShowtimeMiniViewModel;
                    StartTime = parameter.ConfirmationShowtimeMiniViewModel.StartTime;
                    TheaterName = parameter.ConfirmationShowtimeMiniViewModel.TheaterName;
                    OrderNumber = parameter.ConfirmationShowtimeMiniViewModel.OrderNumber ?? string.Empty;
                }
            }

            // ShowtimeText, BarCodeNumber and the summary are computed, so they are announced
            // together.
            RaiseAllPropertiesChanged();
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            await GetQRCodeBytes();
        }

        /// <summary>
        /// The code encodes the confirmation number as plain digits, as the box office scanners
        /// expect.
        /// </summary>
        public async Task GetQRCodeBytes()
        {
            QrCodeImageBytes = await QRCodeService.GetQrCodeBytesAsync(BarCodeNumber, QrCodeSize, QrCodeSize);
        }

        public class Parameter
        {
            public long ConfirmationNumber { get; set; }
            public int ShowtimeId { get; set; }
            public ConfirmationShowtimeMiniViewModel ConfirmationShowtimeMiniViewModel { get; set; }
        }
    }
}
