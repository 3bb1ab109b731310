/*
 * Backs the ticket-purchase screen for one movie, theater and showtime. Prepare deserializes the
 * JSON strings it is given into those objects. Initialize then loads prices from CustomerClient
 * and builds one line-item view model per ticket type. Each quantity change on a line item arrives
 * through MessagingCenter and reruns the savings estimate. The Purchase command checks the
 * selection, verifies a signed-in customer, records an analytics event, builds a purchase URL and
 * navigates to the purchase page. The subscription made in the constructor stays active until Stop
 * removes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Threading.Tasks;
using Autofac;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Newtonsoft.Json;
using Xamarin.Forms;
using Lanrovo.Mobile.Forms.Services;
using System.Collections.ObjectModel;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Mobile.Forms.Extensions;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class BuyTicketsViewModel : TalvabexViewModel<BuyTicketsViewModel.Parameters>
    {
        #region Properties

        BasicMovie _movie;
        /// <summary>
        /// Setting a different movie also notifies the computed properties that read from it, so
        /// bindings to rating, instructions and the VR flags refresh together.
        /// </summary>
        public BasicMovie Movie
        {
            get => _movie;
            set
            {
                if (Equals(_movie, value))
                {
                    return;
                }
                _movie = value;
                RaisePropertyChanged(nameof(RatingAndLength));
                RaisePropertyChanged(nameof(SpecialInstructions));
                RaisePropertyChanged(nameof(IsVirtualReality));
                RaisePropertyChanged(nameof(IsNotVirtualReality));
                RaisePropertyChanged();
            }
        }

        BasicTheater _theater;
        /// <summary>
        /// Changing the theater re-notifies the two address strings built from it.
        /// </summary>
        public BasicTheater Theater
        {
            get => _theater;
            set
            {
                if (Equals(_theater, value))
                {
                    return;
                }
                _theater = value;
                RaisePropertyChanged(nameof(TheaterAddressLines));
                RaisePropertyChanged(nameof(TheaterCityStateZip));
                RaisePropertyChanged();
            }
        }

        BasicShowtime _showtime;
        /// <summary>
        /// Changing the showtime re-notifies the date, time and seat-limit strings built from it.
        /// </summary>
        public BasicShowtime Showtime
        {
            get => _showtime;
            set
            {
                if (Equals(_showtime, value))
                {
                    return;
                }
                _showtime = value;
                RaisePropertyChanged(nameof(ShowDateLong));
                RaisePropertyChanged(nameof(VREventTime));
                RaisePropertyChanged(nameof(ShowStartTime));
                RaisePropertyChanged(nameof(OverAvailableSeatsMsg));
                RaisePropertyChanged();
            }
        }

        string _printTypeName;
        public string PrintTypeName
        {
            get => _printTypeName;
            set
            {
                if (String.Equals(_printTypeName, value, StringComparison.Ordinal))
                {
                    return;
                }
                _printTypeName = value;
                RaisePropertyChanged();
            }
        }

        List<AccessibilityAttribute> _accessibilityAttributes;
        public List<AccessibilityAttribute> AccessibilityAttributes
        {
            get => _accessibilityAttributes;
            set
            {
                if (Equals(_accessibilityAttributes, value))
                {
                    return;
                }
                _accessibilityAttributes = value;
                RaisePropertyChanged(nameof(HasAccessibilityAttributes));
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Returns false both when the list is null and when it is empty, so the view can hide the
        /// accessibility button in either case.
        /// </summary>
        public bool HasAccessibilityAttributes
        {
            get
            {
                if (AccessibilityAttributes != null && AccessibilityAttributes.Count > 0)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Reads Movie directly, so Movie must be set before a binding asks for this; for example
        /// "PG-13 | 120 min".
        /// </summary>
        public string RatingAndLength
        {
            get
            {
                return $"{Movie.MpaaRating} | {Movie.RunTime} min";
            }
        }

        /// <summary>
        /// Combines the long date and the start time, e.g. "&lt;date&gt; at &lt;time&gt;", using
        /// the same formatters as ShowDateLong and ShowStartTime.
        /// </summary>
        public string VREventTime
        {
            get
            {
                return $"{ShowDateLong} at {ShowStartTime}";
            }
        }


        public string SpecialInstructions
        {
            get
            {
                return Movie.SpecialInstructions;
            }
        }

        public string ShowDateLong
        {
            get
            {
                return Showtime.StartTime.FormatShowtimeDate();
            }
        }

        public string ShowStartTime
        {
            get
            {
                return Showtime.StartTime.FormatShowtimeTime();
            }
        }

        /// <summary>
        /// Uses a null-conditional read, so this gives false rather than failing while Movie is
        /// still null.
        /// </summary>
        public bool IsVirtualReality
        {
            get
            {
                return Movie?.FlagVirtualReality ?? false;
            }
        }

        public bool IsNotVirtualReality
        {
            get
            {
                return !IsVirtualReality;
            }
        }

        /// <summary>
        /// Uses the plural wording only above one seat; with 1 seat, or 0, the singular sentence is
        /// returned, e.g. "There is only 0 ticket available...".
        /// </summary>
        public string OverAvailableSeatsMsg
        {
            get
            {
                if(Showtime.SeatsAvailable > 1)
                {
                    return $"There are only {Showtime.SeatsAvailable} tickets available for this time slot. Please update your selection or go back and select another time.";
                }
                return $"There is only {Showtime.SeatsAvailable} ticket available for this time slot. Please update your selection or go back and select another time.";
            }
        }

        /// <summary>
        /// Adds the second address line on a new line only when it has text; otherwise only the
        /// first line is shown.
        /// </summary>
        public string TheaterAddressLines
        {
            get
            {
                if (String.IsNullOrEmpty(Theater.AddressLine2))
                {
                    return Theater.AddressLine1;
                }
                return Theater.AddressLine1 + Environment.NewLine + Theater.AddressLine2;
            }
        }

        public string TheaterCityStateZip
        {
            get
            {
                return $"{Theater.City}, {Theater.StateAbbreviation} {Theater.ZipCode}";
            }
        }

        Discount _discount;
        public Discount Discount
        {
            get => _discount;
            set
            {
                if (Equals(_discount, value))
                {
                    return;
                }
                _discount = value;
                RaisePropertyChanged();
                RaisePropertyChanged(nameof(ShowDiscount));
            }
        }

        decimal _estimatedSavings;
        /// <summary>
        /// The setter is protected, but CalculateEstimatedSavings writes the backing field directly
        /// and raises the dependent notifications itself.
        /// </summary>
        public decimal EstimatedSavings
        {
            get => _estimatedSavings;
            protected set
            {
                if (Equals(_estimatedSavings, value))
                {
                    return;
                }
                _estimatedSavings = value;
                RaisePropertyChanged();
                RaisePropertyChanged(nameof(FormattedEstimatedSavings));
                RaisePropertyChanged(nameof(ShowEstimatedSavings));
            }
        }

        public string FormattedEstimatedSavings
        {
            get
            {
                return $"{EstimatedSavings:C2}";
            }
        }

        /// <summary>
        /// Reads the backing field, so the discount banner shows whenever the price response
        /// carried a non-null Discount.
        /// </summary>
        public bool ShowDiscount
        {
            get
            {
                return _discount != null;
            }
        }

        TicketPriceInfo _priceInfo;
        /// <summary>
        /// Setting the price info notifies every value derived from it, so the fee, subscription
        /// price, savings cap and savings visibility all refresh after the price load.
        /// </summary>
        public TicketPriceInfo PriceInfo
        {
            get => _priceInfo;
            protected set
            {
                if (Equals(_priceInfo, value))
                {
                    return;
                }
                _priceInfo = value;
                RaisePropertyChanged(nameof(OnlineFee));
                RaisePropertyChanged();
                RaisePropertyChanged(nameof(SubscriptionTicketPrice));
                RaisePropertyChanged(nameof(MaxTicketsForSaving));
                RaisePropertyChanged(nameof(ShowEstimatedSavings));
                RaisePropertyChanged(nameof(MaxTicketPrice));
                RaisePropertyChanged(nameof(EstimatedSavings));
            }
        }

        /// <summary>
        /// Guards against a null PriceInfo before the server's flag is read, and also requires a
        /// positive estimate, so zero savings hides the section.
        /// </summary>
        public bool ShowEstimatedSavings
        {
            get
            {
                return PriceInfo != null && (PriceInfo.ShowEstimatedSavings && EstimatedSavings > 0);
            }
        }
        
        /// <summary>
        /// This and the three price properties below read PriceInfo without a null check, so they
        /// are only valid after GetTicketInformation has stored the response.
        /// </summary>
        public int MaxTicketsForSaving
        {
            get
            {
                return PriceInfo.MaxTicketsForSaving;
            }
        }
        
        public decimal SubscriptionTicketPrice
        {
            get
            {
                return PriceInfo.SubscriptionsTicketPrice;
            }
        }
        
        public decimal MaxTicketPrice
        {
            get
            {
                return PriceInfo.MaxTicketPrice;
            }
        }
        
        public decimal OnlineFee
        {
            get
            {
                return PriceInfo.OnlineWebSurcharge;
            }
        }

        ObservableCollection<BuyTicketsLineItemViewModel> _ticketTypeLineItems;
        public ObservableCollection<BuyTicketsLineItemViewModel> TicketTypeLineItems
        {
            get => _ticketTypeLineItems;
            set
            {
                if (Equals(_ticketTypeLineItems, value))
                {
                    return;
                }

                _ticketTypeLineItems = value;
                RaisePropertyChanged();
            }
        }

        float _ticketsTypeTableHeight;
        /// <summary>
        /// The setter is protected, so only this class or a derived class can change the table
        /// height.
        /// </summary>
        public float TicketsTypeTableHeight
        {
            get => _ticketsTypeTableHeight;
            protected set
            {
                if (_ticketsTypeTableHeight == value)
                {
                    return;
                }

                _ticketsTypeTableHeight = value;
                RaisePropertyChanged();
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// The title set here is replaced with "Buy Tickets" once Prepare runs.
        /// </summary>
        public BuyTicketsViewModel(ILifetimeScope scope) : base(scope)
        {
            Title = "Ticket Selector";
            TicketTypeLineItems = new ObservableCollection<BuyTicketsLineItemViewModel>();
            Purchase = SetupAsyncCommand(PurchaseHandlerAsync);
            JoinMovieClubCommand = SetupAsyncCommand(JoinMovieClubHandler);
            ShowAccessAttrCommand = new Command(ShowAccessAttrHandler);

            // Each quantity change broadcast by a line item reaches OnTicketQtyUpdated; Stop
            // removes this subscription.
            MessagingCenter.Subscribe<BuyTicketsLineItemViewModel>(this, BuyTicketsLineItemViewModel.MsgTicketQuantityUpdated, OnTicketQtyUpdated);

            EstimatedSavings = 0;
        }

        #endregion

        #region Commands

        #region Initialize VM

        /// <summary>
        /// Carries the screen's inputs as JSON strings, except PrintTypeName, which is passed as
        /// plain text.
        /// </summary>
        public class Parameters
        {
            public string Theater { get; set; }
            public string Movie { get; set; }
            public string Showtime { get; set; }
            public string PrintTypeName { get; set; }
            public string AccessibilityAttrubutes { get; set; }
        }

        /// <summary>
        /// A null parameter leaves movie, theater, showtime and the attributes unset, and the
        /// getters that read them directly would then fail. The final RaiseAllPropertiesChanged
        /// refreshes every binding at once, including values whose setters skipped notification
        /// because they compared equal.
        /// </summary>
        public override void Prepare(Parameters parameter)
        {
            if(parameter != null) {
                Movie = JsonConvert.DeserializeObject<BasicMovie>(parameter.Movie);
                Theater = JsonConvert.DeserializeObject<BasicTheater>(parameter.Theater);
                Showtime = JsonConvert.DeserializeObject<Lanrovo.Web.Umbraco.Mobile.ApiModels.Showtime>(parameter.Showtime);
                PrintTypeName = parameter.PrintTypeName;
                AccessibilityAttributes = JsonConvert.DeserializeObject<List<AccessibilityAttribute>>(parameter.AccessibilityAttrubutes);
            }
            Title = "Buy Tickets";
            RaiseAllPropertiesChanged();
        }

        #endregion

        #region Purchase Handler

        ICommand _purchase;
        public ICommand Purchase
        {
            get => _purchase;
            protected set
            {
                if (Equals(_purchase, value))
                {
                    return;
                }
                _purchase = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Checks run in order and any failure stops the flow: a sellable showtime, at least one
        /// ticket, enough seats for VR, then identity verification for a signed-in user. The seat
        /// check applies only to VR showings, where each line item was also capped at
        /// SeatsAvailable when prices were loaded.
        /// </summary>
        async Task PurchaseHandlerAsync()
        {
            if (!IsShowtimeSellable(Showtime))
            {
                return;
            }

            var totalTickets = TicketTypeLineItems.Select(x => x.Count).Sum();

            if (totalTickets == 0)
            {
                ShowAlert("Select Tickets", "You must select at least one ticket.", "OK");
                return;
            }
            if(IsVirtualReality && totalTickets > Showtime.SeatsAvailable)
            {
                ShowAlert(String.Empty, OverAvailableSeatsMsg, "OK");
                return;
            }

            var eventInfo = new Dictionary<string, string>();

            if (Account.Instance.IsLoggedIn)
            {
                // The token is renewed before the verification prompt, and a failed or cancelled
                // verification returns before the analytics event is sent.
                await RenewToken();
                var isValidCustomer = await ValidatedUser($"Verify with {Account.Instance.AuthType}", $"Verify your {Account.Instance.AuthTypeScanCaption} to continue with checkout.");

                if (!isValidCustomer)
                {
                    return;
                }

                eventInfo.Add("CustomerId", Account.Instance.Customer.Id.ToString());
            }
            else
            {
                eventInfo.Add("CustomerId", "Guest");
            }

            Analytics.MeasureEvent("Purchase", "Purchase Started", string.Empty, 0, eventInfo);

            // The purchase URL is built from a snapshot of the current line items, so each ticket
            // type's count at this moment goes into the request.
            var purchaseUrlHelper = new BuyTicketsUrlHelper(Theater, Movie, Showtime, PrintTypeName, TicketTypeLineItems.ToList());

            var parameters = new BuyTicketsPurchaseViewModel.Parameters
            {
                Movie = Movie,
                Showtime = Showtime,
                PurchaseUrl = purchaseUrlHelper.GetPurchaseUrl(true)
            };
            await Navigate<BuyTicketsPurchaseViewModel, BuyTicketsPurchaseViewModel.Parameters>(parameters);
            // This screen closes only after navigation to the purchase page has finished.
            await Close();
        }

        #endregion

        #region Join Movie Club Handler

        ICommand _joinMovieClubCommand;
        public ICommand JoinMovieClubCommand
        {
            get => _joinMovieClubCommand;
            protected set
            {
                if (Equals(_joinMovieClubCommand, value))
                {
                    return;
                }

                _joinMovieClubCommand = value;
                RaisePropertyChanged();
            }
        }

        async Task JoinMovieClubHandler()
        {
            await Navigate<SubscriptionsSignupViewModel>();
        }

        #endregion

        #region Access AccessibilityAttributes

        public event EventHandler<IEnumerable<AccessibilityAttribute>> ShowAccessAttrs;
        ICommand _showAccessAttrCommand;
        public ICommand ShowAccessAttrCommand
        {
            get => _showAccessAttrCommand;
            protected set
            {
                if (Equals(_showAccessAttrCommand, value))
                {
                    return;
                }

                _showAccessAttrCommand = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Lists each attribute name on its own line in one alert. Nothing is shown when the list
        /// is null or empty.
        /// </summary>
        protected void ShowAccessAttrHandler()
        {
            if (AccessibilityAttributes == null || AccessibilityAttributes.Count <= 0)
            {
                return;
            }
            var msg = "";
            foreach (AccessibilityAttribute accessAttr in AccessibilityAttributes)
            {
                msg += accessAttr.Name + Environment.NewLine;
            }
            ShowAlert("", msg, "Okay");
        }

        #endregion

        #endregion

        #region Public/Override methods


        /// <summary>
        /// The screen view is recorded before the price call, so it is logged even if loading
        /// ticket prices fails.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();
            Analytics.MeasureScreen(AnalyticsScreenNames.BuyTickets);
            await GetTicketInformation();
        }

        /// <summary>
        /// IsBusy brackets the whole load and is cleared in finally, even on failure. IsInitialized
        /// becomes true only after every step succeeds, so the catch block always sees false and
        /// passes true as HandleException's third argument.
        /// </summary>
        async Task GetTicketInformation()
        {
            IsBusy = true;
            IsInitialized = false;
            ServiceCallException = null;

            var client = new CustomerClient();
            try
            {
                var isCustomerIdSet = Account.Instance.IsLoggedIn;
                // Guests are sent a customer id of -1 so the price request can still be made
                // without an account.
                var customerId = (isCustomerIdSet) ? Account.Instance.Customer.Id : -1;
                var ticketInfoResponse = await client.TicketPricesv3Async(Theater.Id, Movie.LanrovoId, Showtime.Id, Showtime.StartTime, PrintTypeName, customerId);

                PriceInfo = ticketInfoResponse.Data;
                Discount = ticketInfoResponse.Data.Discount;

                // New line items are appended to the existing collection rather than replacing it,
                // so the bound list updates in place.
                TicketTypeLineItems.AddRange(ticketInfoResponse.Data.TicketPrices.Select(x => x.ToBuyTicketsLineItemViewModel(Scope)));

                // For VR showings each ticket type is capped at the showtime's free seats and
                // flagged as VR; the savings calculation then leaves out the online fee for those
                // line items.
                if (Movie.FlagVirtualReality)
                {
                    foreach (var tt in TicketTypeLineItems)
                    {
                        tt.AvailableTickets = Showtime.SeatsAvailable;
                        tt.IsVR = true;
                    }
                }

                IsInitialized = true;
            }
            catch (Exception ex)
            {
                ServiceCallException = ex;
                HandleException(ex, "Error Loading Ticket Prices", !IsInitialized);
            }
            finally
            {
                IsBusy = false;
            }
        }

        void OnTicketQtyUpdated(BuyTicketsLineItemViewModel obj)
        {
            CalculateEstimatedSavings();
        }

        /// <summary>
        /// Walks the selected tickets from most to least expensive, so the per-order cap on
        /// discounted tickets goes to the highest prices. Each ticket within the cap saves
        /// min(price, MaxTicketPrice) minus SubscriptionTicketPrice when that is positive, and each
        /// non-VR ticket adds OnlineFee. Example: cap 2, MaxTicketPrice 15, SubscriptionTicketPrice
        /// 5, OnlineFee 1.50, two 18.00 tickets and one 10.00 ticket: savings 10 + 10 + 0 = 20,
        /// fees 4.50, total 24.50.
        /// </summary>
        protected void CalculateEstimatedSavings()
        {
            decimal discounts = 0;
            int ticketCounter = 0;
            decimal charges = 0;

            var orderedTickets = TicketTypeLineItems.Where(ticket => ticket.Count > 0).OrderByDescending(ticket => ticket.Price);

            ticketCounter = 0;
            foreach (var ticket in orderedTickets)
            {
                for (var i = 0; i < ticket.Count; i++)
                {
                    ticketCounter += 1;
                    if (ticketCounter <= MaxTicketsForSaving)
                    {
                        var maxPrice = (ticket.Price > MaxTicketPrice) ? MaxTicketPrice : ticket.Price;
                        if (maxPrice > SubscriptionTicketPrice)
                        {
                            discounts += (maxPrice - SubscriptionTicketPrice);
                        }
                        _estimatedSavings = discounts;
                    }
                }
                if (!ticket.IsVR)
                {
                    charges += (OnlineFee * ticket.Count);
                }
            }

            // The result is written to the field rather than through the setter, so the two
            // dependent notifications below are raised by hand.
            _estimatedSavings = discounts + charges;

            // When no tickets are selected, the estimate is reset to zero.
            if(ticketCounter < 1 && charges < OnlineFee)
            { 
                _estimatedSavings = 0;
            }

            RaisePropertyChanged(nameof(FormattedEstimatedSavings));
            RaisePropertyChanged(nameof(ShowEstimatedSavings));
        }

        /// <summary>
        /// Removing the MessagingCenter subscription here stops line-item messages from reaching
        /// this view model once it has been stopped.
        /// </summary>
        public override void Stop()
        {
            base.Stop();
            MessagingCenter.Unsubscribe<BuyTicketsLineItemViewModel>(this, BuyTicketsLineItemViewModel.MsgTicketQuantityUpdated);
        }


        #endregion
    }
}
