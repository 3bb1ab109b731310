/*
 * Backs one showtime row of a ticket purchase confirmation by combining the showtime entry with
 * its parent ticket confirmation. Seat and movie details come from the showtime, while the theater
 * and order number come from the parent, and fulfillment data is read from both. Several flags
 * decide which actions the view offers, and two commands act on them: ordering food and drink
 * opens the concession purchase flow for this showtime, and changing seats opens the seat change
 * flow. Both commands are built in the constructor, so the view can bind to them as soon as the
 * object exists.
 */
using System;
using System.Windows.Input;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Autofac;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.Services;
using System.Threading.Tasks;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class ConfirmationShowtimeMiniViewModel : TalvabexViewModel
    {
        private readonly ConfirmationShowtimeMini _showtimeMini;
        private readonly TicketConfirmationMini _ticketConfirmationMini;

        /// <summary>
        /// This is the only property that tolerates a null showtime, falling back to 0 tickets.
        /// </summary>
        public int TotalTickets => _showtimeMini?.TotalTickets ?? 0;
        public long Confirmation => _ticketConfirmationMini.Confirmation;
        public string OrderNumber => _ticketConfirmationMini.OrderNumber;
        public string TotalTicketsDesc
        {
            get
            {
                // Only counts above one are plural: 3 gives "3 Tickets", while 1 and 0 give "1
                // Ticket" and "0 Ticket".
                return TotalTickets > 1 ? $"{TotalTickets} Tickets" : $"{TotalTickets} Ticket";

            }
        }
        public string TicketsSeatSummary => _showtimeMini.SeatsString;
        public int MovieId => _showtimeMini.MovieId;
        public string MovieTitle => _showtimeMini.Title;
        public string Genre => _showtimeMini.Genre;
        public string MovieImageUrl => _showtimeMini.MovieImageUrl;
        public string MovieStillLargeImageUrl => _showtimeMini.MovieStillLargeImageUrl;
        public DateTime StartTime => _showtimeMini.StartTime;
        public string TheaterName => _ticketConfirmationMini.TheaterName;
        public int TheaterId => _ticketConfirmationMini.TheaterId;
        public int ShowTimeId => _showtimeMini.ShowTimeId;
        public string ConcessionImageUrl => _showtimeMini.ConcessionImageUrl;
        public string ConcessionsString => _showtimeMini.ConcessionsString;
        public string ConcessionFulfillmentMessage => _showtimeMini.ConcessionFulfillmentMessage;
        public string ConcessionDeliveryMessage => _showtimeMini.ConcessionDeliveryMessage;
        /// <summary>
        /// A blank auditorium name gives an empty caption rather than a bare label, and a name of
        /// "7" gives "Auditorium 7".
        /// </summary>
        public string AuditoriumCaption => String.IsNullOrWhiteSpace(_showtimeMini.AuditoriumName) ? String.Empty : $"Auditorium {_showtimeMini.AuditoriumName}";
        public string AuditoriumName => _showtimeMini.AuditoriumName;
        public bool IsLinkedShowtime => _showtimeMini.LinkedShowTimeId > 0;
        /// <summary>
        /// Decided from the seat text alone: any summary containing "General", matched
        /// case-sensitively, is treated as general admission.
        /// </summary>
        public bool IsReservedSeating => !TicketsSeatSummary.Contains("General");
        /// <summary>
        /// Zero or one showtime in the parent confirmation counts as a single-showtime purchase.
        /// </summary>
        public bool IsSingleShowtimePurchase => _ticketConfirmationMini.ShowtimeMinis.Count < 2;

        public bool IsMovie => !_showtimeMini.IsVr;
        public bool IsVr => _showtimeMini.IsVr;
        public DateTime ConcessionsPickupTime => _ticketConfirmationMini.PickupTime;
        public bool ShowSpecialInstructions => !String.IsNullOrWhiteSpace(SpecialInstructions);
        public int PennyTransactionId => _ticketConfirmationMini.PennyTransactionId;
        public int FulFillmentTypeId => _ticketConfirmationMini.FulFillmentTypeId;
        public bool ShowChangeSeats
        {
            get
            {
                // All six conditions must hold: the feature setting, a signed-in account, a
                // non-refunded order, reserved seats, an unlinked showtime, and only one showtime
                // in the order.
                var showSeatChanges = MobileApp.Instance.Settings.EnableSeatSwap &&
                                      Account.Instance.IsLoggedIn &&
                                      !_ticketConfirmationMini.IsRefund &&
                                      IsReservedSeating &&
                                      !IsLinkedShowtime &&
                                      IsSingleShowtimePurchase;

                // Both sides are compared in UTC, and the start must be strictly later than now,
                // so a showtime starting at this moment no longer offers seat changes.
                return showSeatChanges ? DateTime.Compare(_showtimeMini.StartTime.ToUniversalTime(), DateTime.UtcNow) > 0: false;
            }
        }
        public string SpecialInstructions
        {
            get
            {
                if (!_showtimeMini.IsVr)
                {
                    // no current instructions for movies
                    return string.Empty;
                }

                return _showtimeMini.VrArrivalTimeShort;
            }
        }
        public bool HasConcessions
        {
            get
            {
                return !String.IsNullOrEmpty(_showtimeMini.ConcessionsString);
            }
        }
        public string ShowtimeTheaterString
        {
            get
            {
                return $"{StartTime.FormatShowtimeTime()} at {TheaterName}";
            }
        }
        public bool ShowConcessionMessage
        {
            get { return !String.IsNullOrEmpty(ConcessionFulfillmentMessage); }
        }
        public bool ShowOrderFoodDrink
        {
            get
            {
                // Unlike ShowChangeSeats, this compares in local time with >=, so a showtime
                // starting right now still offers food and drink, provided the setting is on, the
                // order is not refunded and the parent allows concessions.
                return DateTime.Compare(StartTime, DateTime.Now) >= 0 && MobileApp.Instance.Settings.EnableSIAT && !_ticketConfirmationMini.IsRefund && _ticketConfirmationMini.IsConcessionsEnabled;
            }
        }

        public ConfirmationShowtimeMiniViewModel(ILifetimeScope scope,
            ConfirmationShowtimeMini showtimeMini,
            TicketConfirmationMini ticketConfirmationMini) : base(scope)
        {
            _showtimeMini = showtimeMini;
            _ticketConfirmationMini = ticketConfirmationMini;            
            OrderConcessionsCommand = SetupAsyncCommand(OrderConcessionsHandler);
            ChangeSeatsCommand = SetupAsyncCommand(ChangeSeatsHandler);
        }
        #region Order Concessions
        public ICommand OrderConcessionsCommand { get; private set; }
        private async Task OrderConcessionsHandler()
        {
            // The upsell event is sent before the modal opens.
            TrackSIATUpsell(MovieTitle, Genre, "AD");
            // The theater comes from the parent confirmation, while the showtime and transaction
            // ids come from this row.
            var param = new BuyConcessionsPurchaseViewModel.Parameters()
            {
                TheaterId = _ticketConfirmationMini.TheaterId,
                ShowtimeId = ShowTimeId,
                PennyTransactionId = PennyTransactionId
            };
            await NavigateModal<BuyConcessionsPurchaseViewModel, BuyConcessionsPurchaseViewModel.Parameters>(param);
        }
        #endregion

        #region Change Seats
        public ICommand ChangeSeatsCommand { get; private set; }
        private async Task ChangeSeatsHandler()
        {
            var param = new ChangeSeatsViewModel.Parameters()
            {
                MovieId = MovieId,
                ShowtimeId = ShowTimeId,
                TheaterId = TheaterId,
                StartTime = StartTime,
                ConfirmationNumber = Confirmation

            };
            Analytics.MeasureEvent(AnalyticsEventIds.ChangeSeats);
            var navService = Scope.Resolve<ITalvabexNavigationService>();
            // When the navigation service reports an existing modal navigation, the seat change
            // page is pushed with Navigate instead of opening another modal; if the service
            // resolves to null, it falls back to NavigateModal.
            if (navService != null && navService.ModalNavigationExists)
            {
                await Navigate<ChangeSeatsViewModel, ChangeSeatsViewModel.Parameters>(param);
            }
            else
            {
                await NavigateModal<ChangeSeatsViewModel, ChangeSeatsViewModel.Parameters>(param);
            }
            
        }
        #endregion
    }
}
