/*
 * Presents one showtime from a completed ticket purchase on a confirmation screen: tickets, seats,
 * concessions, discount, theater details, and commands for calendar, map, food ordering and seat
 * changes. Callers fill Showtime, TicketConfirmation, Theater and the item collections. Most text
 * and visibility properties are computed on each read from those values rather than stored. The
 * setters of Showtime, TicketConfirmation and Discount raise change notifications for the
 * properties derived from them. The constructor wires four commands, and each handler builds a
 * Parameters object from Showtime and Theater before navigating to another view model.
 */
using Autofac;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Xamarin.Essentials;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class ConfirmationShowtimeViewModel : TalvabexViewModel
    {
        /// <summary>
        /// Set once in the constructor. When true, ShowDiscount stays false even if a Discount is
        /// assigned.
        /// </summary>
        private bool _supressDiscount;
        private ConfirmationShowtime _showtime;
        public ConfirmationShowtime Showtime
        {
            get
            {
                return _showtime;
            }
            // Recomputes TotalTicketsDesc before notifying, so the new value must have a Tickets
            // list that can be summed. TicketsSeatSummary is raised too because it is built from
            // the showtime.
            set
            {
                _showtime = value;
                SetTotalTicketsDesc();
                RaisePropertyChanged(nameof(Showtime));
                RaisePropertyChanged(nameof(TicketsSeatSummary));
            }
        }

        private TicketConfirmation _ticketConfirmation;
        public TicketConfirmation TicketConfirmation
        {
            get => _ticketConfirmation;
            // IsSingleShowtimePurchase reads Showtimes from this object, so its notification
            // follows every assignment.
            set
            {
                SetProperty(ref _ticketConfirmation, value);
                RaisePropertyChanged(nameof(IsSingleShowtimePurchase));
            }
        }

        private DateTime _concessionsPickupTime;
        public DateTime ConcessionsPickupTime
        {
            get
            {
                return _concessionsPickupTime;
            }
            set
            {
                SetProperty(ref _concessionsPickupTime, value);
            }
        }

        /// <summary>
        /// Passed unchanged to the concession purchase screen by OrderConcessionsHandler.
        /// </summary>
        public int PennyTransactionId { get; set; }
        public List<PrintTypeViewModel> PrintTypes { get; set; }

        /// <summary>
        /// Sums Ticket.Quantity across the ticket view models, so rows of 2 and 1 give "Tickets
        /// (3)". With a null Tickets collection the sum is null and the text becomes "Tickets ()".
        /// </summary>
        public string TicketsSectionTitle
        {
            get { return string.Format("Tickets ({0})", Tickets?.Sum(x=>x.Ticket.Quantity)); }
        }

        /// <summary>
        /// Written only by SetTotalTicketsDesc, which runs on each Showtime assignment.
        /// </summary>
        public string TotalTicketsDesc { get; protected set; }
        /// <summary>
        /// Returns empty text until a showtime is set, so bindings can read it early.
        /// </summary>
        public string TicketsSeatSummary
        {
            get
            {
				if(_showtime == null)
				{
                    return string.Empty;
				}
                return _showtime.CreateSeatsString();
            }
        }

        /// <summary>
        /// Prefixes the auditorium name, so "7" becomes "Auditorium 7". A whitespace-only name
        /// gives empty text.
        /// </summary>
        public string AuditoriumCaption
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(Showtime.AuditoriumName))
                {
                    return "Auditorium " + Showtime.AuditoriumName;
                }
                return string.Empty;
            }
        }

        private ObservableCollection<ConfirmationTicketViewModel> _tickets;
        public ObservableCollection<ConfirmationTicketViewModel> Tickets
        {
            get
            {
                return _tickets;
            }
            protected set
            {
                _tickets = value;
                RaisePropertyChanged(nameof(Tickets));
            }
        }

        /// <summary>
        /// Totals Quantity over the showtime's own ticket list, not the Tickets view models, and
        /// picks the singular or plural form. 3 gives "3 Tickets" and 1 gives "1 Ticket"; 0 also
        /// takes the singular form, since only counts above one are plural. It raises the change
        /// itself because TotalTicketsDesc is an auto-property that does not notify.
        /// </summary>
        private void SetTotalTicketsDesc()
        {
            var totalTickets = Showtime.Tickets.Sum(x => x.Quantity);
            if (totalTickets > 1)
            {
                TotalTicketsDesc = string.Format("{0} Tickets", totalTickets);
            }
            else
            {
                TotalTicketsDesc = string.Format("{0} Ticket", totalTickets);
            }
            RaisePropertyChanged(nameof(TotalTicketsDesc));
        }

		/// <summary>
		/// A showtime counts as linked when LinkedShowTimeId is positive. A missing showtime is
		/// treated as not linked.
		/// </summary>
		public bool IsLinkedShowtime
		{
            get
            {
                if(Showtime == null)
				{
                    return false;
				}
                return Showtime.LinkedShowTimeId > 0;
            }
		}

        /// <summary>
        /// Decided by the first ticket alone, so the order of Tickets matters when rows differ. An
        /// empty or missing list means not reserved.
        /// </summary>
        public bool IsReservedSeating
        {
            get
            {
                if (Tickets == null || Tickets.Count == 0)
                {
                    return false;
				}
                return Tickets.First().IsReservedSeating;
            }
        }

        /// <summary>
        /// True when the confirmation holds zero or one showtime.
        /// </summary>
        public bool IsSingleShowtimePurchase
        {
            get
            {
                return _ticketConfirmation.Showtimes.Count < 2;
            }
        }

        /// <summary>
        /// Every gate must hold: seat swap enabled in app settings, user logged in, order not
        /// refunded, reserved seating, not linked, and a single-showtime purchase. Only then is the
        /// start time checked: it is converted to UTC and must be strictly later than now, so a
        /// showtime starting at this instant returns false.
        /// </summary>
        public bool ShowChangeSeats
        {
            get
            {
                if (MobileApp.Instance.Settings.EnableSeatSwap && Account.Instance.IsLoggedIn && !IsRefunded && IsReservedSeating && !IsLinkedShowtime && IsSingleShowtimePurchase)
                {
                    return DateTime.Compare(Showtime.StartTime.ToUniversalTime(), DateTime.UtcNow) > 0;
                }
                return false;
            }
        }

        public string ConcessionCaption
        {
            get
            {
                return this.ConcessionSummaryString;
            }
        }

        private ObservableCollection<ConfirmationConcessionItemViewModel> _originalConcessionItems;
        public ObservableCollection<ConfirmationConcessionItemViewModel> OriginalConcessionItems
        {
            get
            {
                return _originalConcessionItems;
            }
            protected set
            {
                _originalConcessionItems = value;
                RaisePropertyChanged(nameof(OriginalConcessionItems));
            }
        }

        private ObservableCollection<ConfirmationConcessionItemViewModel> _adjustedConcessionItems;
        public ObservableCollection<ConfirmationConcessionItemViewModel> AdjustedConcessionItems
        {
            get
            {
                return _adjustedConcessionItems;
            }
            protected set
            {
                _adjustedConcessionItems = value;
                RaisePropertyChanged(nameof(AdjustedConcessionItems));
            }
        }

        /// <summary>
        /// Sums the quantities of the adjusted items, not the original ones; adjusted items of 2
        /// and 3 give 5.
        /// </summary>
        public int TotalConcessionQuantity
        {
            get
            {
                if (AdjustedConcessionItems == null || AdjustedConcessionItems.Count < 1)
                {
                    return 0;
                }
                return AdjustedConcessionItems.Sum(x => x.ConcessionItem.Quantity);
            }
        }

        /// <summary>
        /// Several properties and every command handler below read Theater without a null check, so
        /// it must be set before they are bound or run.
        /// </summary>
        public BasicTheater Theater { get; set; }
        /// <summary>
        /// Null-conditional access yields null, which concatenates as empty text, so a missing
        /// theater produces ", ".
        /// </summary>
        public string TheaterCityState { get { return Theater?.City + ", " + Theater?.StateAbbreviation; } }
        public bool ShowConcessionSection { get => AdjustedConcessionItems?.Count > 0; }
        public bool ShowConcessionMessage { get => !string.IsNullOrEmpty(Showtime.ConcessionFulfillmentMessage); }
        /// <summary>
        /// Unlike ShowChangeSeats, this compares the local start time with local now and accepts
        /// equality, so food ordering stays visible up to and including the start instant. It also
        /// requires the SIAT setting, no refund, and concessions enabled at the theater.
        /// </summary>
        public bool ShowOrderFoodDrink => DateTime.Compare(Showtime.StartTime, System.DateTime.Now) >= 0 && MobileApp.Instance.Settings.EnableSIAT && !IsRefunded && Theater.IsConcessionsEnabled;

        private bool _isRefunded;
        public bool IsRefunded
		{
			get => _isRefunded;
			set => SetProperty(ref _isRefunded, value);
		}

		/// <summary>
		/// Picks the text one of three ways. With a delivery message, it appends that message to
		/// the fulfillment message with a space. Without one, a pickup time other than
		/// DateTime.MinValue gives "Guest Pick Up " plus the formatted time; otherwise the bare
		/// fulfillment message is used. For example, fulfillment "Delivered" and delivery "to seat"
		/// give "Delivered to seat".
		/// </summary>
		public string ConcessionFulfillmentMsg
        {
            get
            {
                if (string.IsNullOrEmpty(Showtime.ConcessionDeliveryMessage))
                {
                    if (DateTime.Compare(ConcessionsPickupTime, DateTime.MinValue) != 0)
                    {
                        return "Guest Pick Up " + ConcessionsPickupTime.FormatShowtimeTime();
                    }
                    else
                    {
                        return Showtime.ConcessionFulfillmentMessage;
                    }
                }
                else
                {
                    return Showtime.ConcessionFulfillmentMessage + " " + Showtime.ConcessionDeliveryMessage;
                }
            }
        }

        /// <summary>
        /// Shares the adjusted-item count with TotalConcessionQuantity, so a caption such as "Food
        /// and Drink Order (5)" matches that number. Empty text is returned when there are no
        /// adjusted items.
        /// </summary>
        public string ConcessionSummaryString
        {
            get
            {
                if (AdjustedConcessionItems != null && AdjustedConcessionItems.Count >= 1)
                {
                    return string.Format("Food and Drink Order ({0})", TotalConcessionQuantity);
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns empty text for a missing or empty list; otherwise the items are copied into a
        /// List for the ToConcessionsStringList extension.
        /// </summary>
        public string AdjustedConcessionListString
        {
            get
            {
                if (AdjustedConcessionItems == null || AdjustedConcessionItems.Count <= 0)
                {
                    return "";
                }
                return AdjustedConcessionItems.ToList().ToConcessionsStringList();
            }
        }

        /// <summary>
        /// Same formatting as the adjusted list, but over the items as first ordered.
        /// </summary>
        public string OriginalConcessionListString
        {
            get
            {
                if (OriginalConcessionItems == null || OriginalConcessionItems.Count <= 0)
                {
                    return "";
                }
                return OriginalConcessionItems.ToList().ToConcessionsStringList();
            }
        }

        /// <summary>
        /// Uses only the first original item's image. A blank URL falls back to the poster
        /// placeholder resource, while no items at all yield empty text and no placeholder.
        /// </summary>
        public string ConcessionImageUrl
        {
            get
            {
                var imageUrl = string.Empty;
                if (OriginalConcessionItems == null || OriginalConcessionItems.Count <= 0)
                {
                    return imageUrl;
                }

                imageUrl = OriginalConcessionItems.First().ConcessionItem.ConcessionItemImageUrl;
                if (string.IsNullOrWhiteSpace(imageUrl))
                {
                    imageUrl = App.Current.NamedResources.posterPlaceholder;
                }
                return imageUrl;
            }
        }
        /// <summary>
        /// Puts each ticket caption on its own line, adds a space after each comma, and leaves no
        /// newline after the last caption. Captions "A1,A2" and "B3" give "A1, A2" then "B3" on the
        /// next line.
        /// </summary>
        [Obsolete]
        public string TicketSeatsFormatted
        {
            get
            {
                if (Tickets.Count <= 0)
                {
                    return string.Empty;
                }
				var srtSeats = string.Empty;
                for (var i = 0; i < Tickets.Count; i++)
                {
                    srtSeats += i == Tickets.Count - 1 ? Tickets[i].TicketCaption.Replace(",", ", ") : Tickets[i].TicketCaption.Replace(",", ", ") + Environment.NewLine;
                }
                return srtSeats;
            }
        }

        /// <summary>
        /// Based on the original items, whereas ShowConcessionSection uses the adjusted ones, so
        /// the two can differ.
        /// </summary>
        public bool HasConcessions => OriginalConcessionItems != null && OriginalConcessionItems.Count > 0;

        private Discount _discount;
        public Discount Discount
        {
            get
            {
				return _discount;
            }
            // ShowDiscount depends on this field, so its notification is raised with it.
            set
            {
				_discount = value;
                RaisePropertyChanged(nameof(Discount));
                RaisePropertyChanged(nameof(ShowDiscount));
            }
        }

        /// <summary>
        /// Stored as given; nothing in this class computes it.
        /// </summary>
        private decimal _totalDiscountAmount;
        public decimal TotalDiscountAmount
        {
            get
            {
                return _totalDiscountAmount;
            }
            set
            {
                _totalDiscountAmount = value;
                RaisePropertyChanged(nameof(TotalDiscountAmount));
            }
        }

        public bool ShowDiscount { get => _discount != null && _supressDiscount == false; }

        public string ShowtimeString { get => Showtime.StartTime.FormatShowtime(); }
        public string ShowtimeTheaterString { get => Showtime.StartTime.FormatShowtimeTime() + " at " + Theater.Name; }
        public bool IsMovie { get => !Showtime.IsVr; }
        public bool IsVr { get => Showtime.IsVr; }

        /// <summary>
        /// Only VR showtimes have instructions, so this is false for any movie.
        /// </summary>
        public bool ShowSpecialInstructions { get => !string.IsNullOrWhiteSpace(SpecialInstructions); }

        public string SpecialInstructions
        {
            get
            {
                if (Showtime.IsVr)
                {
                    return Showtime.VrArrivalTimeShort;
                }
                else
                {
                    return "";
                }

            }
        }

        /// <summary>
        /// Backed by Settings.CalendarExternalID rather than a field of this class, so the value is
        /// not tied to this showtime. A non-empty value routes the calendar command to the
        /// saved-calendar screen.
        /// </summary>
        public string ExternalID
        {
            get { return Settings.CalendarExternalID; }
            private set { Settings.CalendarExternalID = value; }
        }

        /// <summary>
        /// Collections start empty rather than null, so counts and sums read zero before data
        /// arrives. Each collection is passed to MakeThreadSafe as soon as it is created, and every
        /// command wraps its handler through SetupAsyncCommand.
        /// </summary>
        public ConfirmationShowtimeViewModel(ILifetimeScope scope, bool supressDiscount = false) : base(scope)
        {
            _supressDiscount = supressDiscount;
            Tickets = new ObservableCollection<ConfirmationTicketViewModel>();
            MakeThreadSafe(Tickets);
            OriginalConcessionItems = new ObservableCollection<ConfirmationConcessionItemViewModel>();
            MakeThreadSafe(OriginalConcessionItems);
            AdjustedConcessionItems = new ObservableCollection<ConfirmationConcessionItemViewModel>();
            MakeThreadSafe(AdjustedConcessionItems);
            CreateCalendarEventCommand = SetupAsyncCommand(CreateCalendarEventHandler);
            ShowMapCommand = SetupAsyncCommand(ShowMapHandler);
            OrderConcessionsCommand = SetupAsyncCommand(OrderConcessionsHandler);
            ChangeSeatsCommand = SetupAsyncCommand(ChangeSeatsHandler);
            PrintTypes = new List<PrintTypeViewModel>();
        }

        public ICommand CreateCalendarEventCommand { get; protected set; }
        public ICommand ShowMapCommand { get; protected set; }

        /// <summary>
        /// Errors while opening the map show an alert through HandleException instead of escaping
        /// the command.
        /// </summary>
        protected async System.Threading.Tasks.Task ShowMapHandler()
        {
            try
            {
                await OpenExternalMap(Theater.Name, Theater.Latitude, Theater.Longitude);
            }
            catch (Exception error)
            {
                HandleException(error, "Error Opening Map", true, HandleExceptionType.ShowAlert);
            }
        }

        /// <summary>
        /// Proceeds only when calendar access is granted. The address includes AddressLine2 only
        /// when it is present, giving "1 Main St Suite 2, Springfield, IL 62701" or "1 Main St,
        /// Springfield, IL 62701". A stored ExternalID leads to the saved-calendar screen;
        /// otherwise the calendar app picker opens. Either way, Close runs after navigation
        /// returns. Errors are only logged, with no alert.
        /// </summary>
        protected async System.Threading.Tasks.Task CreateCalendarEventHandler()
        {
            try
            {
                if (await CheckAndRequestCalendarPermission())
                {
                    var theaterAdress = !string.IsNullOrEmpty(Theater.AddressLine2) ? Theater.AddressLine1 + " " + Theater.AddressLine2 + ", " + Theater.City + ", " + Theater.StateAbbreviation + " " + Theater.ZipCode : Theater.AddressLine1 + ", " + Theater.City + ", " + Theater.StateAbbreviation + " " + Theater.ZipCode;
                    if (!string.IsNullOrEmpty(ExternalID))
                    {
                        var parameters = new SavedCalendarViewModel.Parameters()
                        {
                            ShowtimeId = Showtime.ShowTimeId,
                            StartTime = Showtime.StartTime,
                            Title = Showtime.Title,
                            TheatreName = Theater.Name,
                            TheatreAddress = theaterAdress
                        };
                        await Navigate<SavedCalendarViewModel, SavedCalendarViewModel.Parameters>(parameters);
                    }
                    else
                    {
                        var parameters = new SelectCalendarAppViewModel.Parameters()
                        {
                            ShowtimeId = Showtime.ShowTimeId,
                            StartTime = Showtime.StartTime,
                            Title = Showtime.Title,
                            TheatreName = Theater.Name,
                            TheatreAddress = theaterAdress
                        };
                        await Navigate<SelectCalendarAppViewModel, SelectCalendarAppViewModel.Parameters>(parameters);
                    }
                    await Close();
                }
            }
            catch (Exception error)
            {
                MobileApp.Instance.LogException(error);
            }
        }

        /// <summary>
        /// Requests access only when neither read nor write is granted. It first shows a rationale
        /// if both permissions call for one, then asks for write and then read, and returns true
        /// only if both are now granted; on iOS a refusal adds a settings hint. If exactly one was
        /// already granted, nothing is requested and the result is false; if both were, it returns
        /// true.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> CheckAndRequestCalendarPermission()
        {
            try
            {
                var statusWrite = await Permissions.CheckStatusAsync<Permissions.CalendarWrite>();
                var statusRead = await Permissions.CheckStatusAsync<Permissions.CalendarRead>();

                if (statusWrite != PermissionStatus.Granted && statusRead != PermissionStatus.Granted)
                {
                    if (Permissions.ShouldShowRationale<Permissions.CalendarWrite>() && Permissions.ShouldShowRationale<Permissions.CalendarRead>())
                    {
                        await App.Current.MainPage.DisplayAlert("The app needs calendar permission", "This allows Lanrovo to set reminders for movie shows", "OK");
                    }
                    statusWrite = await Permissions.RequestAsync<Permissions.CalendarWrite>();
                    statusRead = await Permissions.RequestAsync<Permissions.CalendarRead>();

                    if (statusWrite != PermissionStatus.Granted || statusRead != PermissionStatus.Granted)
                    {
                        if (DeviceInfo.Platform == DevicePlatform.iOS)
                        {
                            await App.Current.MainPage.DisplayAlert("Calendar permission has been denied", "You can turn access on from your iPhone Settings->Privacy->Calendars.", "OK");
                        }
                        return false;
                    }
                    else
                    {
                        return true;
                    }

                }
                else
                {
                    if (statusWrite == PermissionStatus.Granted && statusRead == PermissionStatus.Granted)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            catch (Exception error)
            {
                HandleException(error, "Error Requesting Calendar Permissions", true, HandleExceptionType.ShowAlert);
                return false;
            }
        }

        public ICommand OrderConcessionsCommand { get; private set; }
        /// <summary>
        /// Records the upsell event, then opens the concession purchase flow as a modal, passing
        /// the theater, the showtime and PennyTransactionId.
        /// </summary>
        private async System.Threading.Tasks.Task OrderConcessionsHandler()
        {
            TrackSIATUpsell(Showtime.Title, Showtime.Genre, "AD");

            var parameters = new BuyConcessionsPurchaseViewModel.Parameters()
            {
                TheaterId = Theater.Id,
                ShowtimeId = Showtime.ShowTimeId,
                PennyTransactionId = PennyTransactionId
            };
            await NavigateModal<BuyConcessionsPurchaseViewModel, BuyConcessionsPurchaseViewModel.Parameters>(parameters);
        }

        public ICommand ChangeSeatsCommand { get; private set; }
        /// <summary>
        /// Analytics is recorded before navigation. If a modal navigation stack already exists, the
        /// seat screen is pushed inside it; otherwise a new modal opens. ConfirmationNumber comes
        /// from TicketConfirmation, which must already be set.
        /// </summary>
        private async System.Threading.Tasks.Task ChangeSeatsHandler()
        {
            var parameters = new ChangeSeatsViewModel.Parameters()
            {
                TheaterId = Theater.Id,
                ShowtimeId = Showtime.ShowTimeId,
                MovieId = Showtime.MovieId,
                StartTime = this.Showtime.StartTime,
                ConfirmationNumber = this.TicketConfirmation.Confirmation
            };

            Analytics.MeasureEvent(AnalyticsEventIds.ChangeSeats);

            var navService = Scope.Resolve<ITalvabexNavigationService>();
            if (navService != null && navService.ModalNavigationExists)
            {
                await Navigate<ChangeSeatsViewModel, ChangeSeatsViewModel.Parameters>(parameters);
            }
            else
            {
                await NavigateModal<ChangeSeatsViewModel, ChangeSeatsViewModel.Parameters>(parameters);
            }

        }
    }
}
