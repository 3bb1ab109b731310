/*
 * Shows a swipeable set of scannable items (movie tickets, concession tickets, coupons, gift cards
 * and an optional loyalty code) and opens on the one the caller asked for. Prepare stores the
 * caller's Parameter, then Initialize builds the list, either from view models passed in or by
 * fetching the account's confirmations around the showtime. Items are ordered by OrganizeTickets
 * and paired with lookup keys, so that GetIndex can turn the requested number into a scroll
 * position. Screen brightness is raised while the page shows and on app resume, and is restored on
 * sleep and on Stop unless the caller asks to hold it. Messenger registrations made in the
 * constructor deliver ticket updates and close requests, and Stop removes them.
 */
using Autofac;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.Messages;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.Utilities;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Plugin.Calendars.Abstractions;
using Rg.Plugins.Popup.Pages;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public partial class TicketBarcodeScanViewModel : TalvabexViewModel<TicketBarcodeScanViewModel.Parameter>
    {
        private readonly IDeviceBrightnessService _deviceBrightnessService;
        /// <summary>
        /// Holds the last non-null value given to Prepare, and SetupViewModel reads it; it stays
        /// null if Prepare never received a parameter, which leaves the list empty.
        /// </summary>
        private Parameter _parameters;
        /// <summary>
        /// Copied from the parameter during setup, and when true Stop leaves the raised brightness
        /// in place.
        /// </summary>
        private bool _holdScreenBrightness;

        /// <summary>
        /// Starts empty in the constructor and is replaced by a new collection once setup finishes,
        /// so bindings must follow the property rather than keep the first instance.
        /// </summary>
        [ObservableProperty]
        private ObservableRangeCollection<TalvabexViewModel> _tickets;

        [ObservableProperty]
        private bool _resetSource;

        /// <summary>
        /// Index into Tickets; it is valid because Tickets is built from the lookup list in the
        /// same order.
        /// </summary>
        [ObservableProperty]
        private int _scrollToIndex;

        /// <summary>
        /// True only when there is more than one item to swipe between.
        /// </summary>
        [ObservableProperty]
        private bool _allowScrolling;

        /// <summary>
        /// Set to true only when the user closes the page, and reset to false at the start of each
        /// setup, so closes by message or by other means read as false.
        /// </summary>
        public bool ClosedByUser { get; set; }

        /// <summary>
        /// Disallowing concurrent runs means repeated taps while Close is pending do not start a
        /// second close.
        /// </summary>
        [RelayCommand(AllowConcurrentExecutions = false)]
        private async Task CloseModal()
        {
            ClosedByUser = true;
            await Close();
        }

        public override void OnAppearing()
        {
            base.OnAppearing();
            // Runs on every appearance, so brightness is raised again after the page is covered
            // and shown.
            _deviceBrightnessService?.SetBrightness(1);
        }

        public override void Stop()
        {
            base.Stop();
            if (!_holdScreenBrightness)
            {
                _deviceBrightnessService?.RestoreBrightness();
            }
            // Matches the three registrations made in the constructor, so that no more messages
            // reach this instance once it is stopped.
            WeakReferenceMessenger.Default.UnregisterAll(this);
        }

        public TicketBarcodeScanViewModel(ILifetimeScope scope, IDeviceBrightnessService deviceBrightnessService) : base(scope)
        {
            Tickets = new ObservableRangeCollection<TalvabexViewModel>();
            MakeThreadSafe(Tickets);
            _deviceBrightnessService = deviceBrightnessService;
            // The three handlers run for the lifetime of the instance until Stop, whatever page is
            // in front.
            WeakReferenceMessenger.Default.Register<TicketUpdatedMessage>(this, OnTicketUpdated);
            WeakReferenceMessenger.Default.Register<ClosePageMessage>(this, OnClosePageMessage);
            WeakReferenceMessenger.Default.Register<AppLifeCycleEventMessage>(this, OnAppLifeCycleEvent);
        }

        public override void Prepare(Parameter parameter)
        {
            // A null parameter keeps any earlier value instead of clearing it.
            if (parameter != null)
            {
                _parameters = parameter;
            }
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            // Runs after the base initialization, so _parameters has to be set through Prepare
            // first.
            await SetupViewModel();
        }

        protected void OnAppLifeCycleEvent(object r, AppLifeCycleEventMessage message)
        {
            switch (message.EventThatHappened)
            {
                // Brightness is restored while the app is in the background and raised again on
                // resume, without checking HoldScreenBrightness.
                case AppLifeCycleEvent.OnSleep:
                    _deviceBrightnessService?.RestoreBrightness();
                    break;
                case AppLifeCycleEvent.OnResume:
                    _deviceBrightnessService?.SetBrightness(1);
                    break;
                default:
                    break;
            }
        }

        private async Task SetupViewModel()
        {
            IsBusy = true;
            var ticketViewModels = new List<TicketViewModel>();
            var allViewModels = new List<ViewModelForLookup>();
            ClosedByUser = false;

            try
            {
                if (_parameters != null)
                {
                    // Null lists are replaced with empty ones so the ForEach and foreach calls
                    // below cannot throw on missing input.
                    _parameters.ConfirmationShowtimeMiniViewModels ??= new List<ConfirmationShowtimeMiniViewModel>();
                    _parameters.TicketConfirmationMinis ??= new List<TicketConfirmationMini>();
                    _parameters.ConcessionConfirmationMiniViewModels ??= new List<ConcessionConfirmationMiniViewModel>();
                    _parameters.GiftCards ??= new List<GiftCard>();
                    _parameters.CouponMinis ??= new List<LoyaltyCustomerRewardMiniViewModel>();
                    _holdScreenBrightness = _parameters.HoldScreenBrightness;
                    // Prebuilt showtime view models take priority, and a fetch runs only when
                    // there are none and a showtime date was given; with neither, the list holds
                    // only loyalty, coupon and gift card items.
                    if (_parameters.ConfirmationShowtimeMiniViewModels.Count > 0)
                    {
                        ticketViewModels = OrganizeTickets(_parameters.ConfirmationShowtimeMiniViewModels, _parameters.ConcessionConfirmationMiniViewModels);
                    }
                    else if (_parameters.ShowtimeDate != null)
                    {
                        ticketViewModels = await GetTickets((DateTime)_parameters.ShowtimeDate, _parameters.ShowTimeId, _parameters.ConfirmationNumber, _parameters.SelectedTicketType);
                    }

                    // The loyalty code goes in first, so it takes index 0 and moves every later
                    // item one place along.
                    if (_parameters.AddLoyaltyMemberInfo)
                    {
                        var loyaltyQRViewModel = new LoyaltyQRCodeViewModel(Scope, Scope.Resolve<IQrCodeService>());

                        allViewModels.Add(new ViewModelForLookup()
                        {
                            TalvabexViewModel = loyaltyQRViewModel,
                            Key = loyaltyQRViewModel.LoyaltyID
                        });
                    }
                    // The order of addition (loyalty, tickets, coupons, gift cards) is the order
                    // shown on screen and the order GetIndex searches.
                    ticketViewModels.ForEach(ticket =>
                    {
                        allViewModels.Add(new ViewModelForLookup()
                        {
                            TalvabexViewModel = ticket,
                            Key = ticket.ConfirmationNumber.ToString()
                        });
                    });

                    _parameters.CouponMinis.ForEach(coupon =>
                    {
                        allViewModels.Add(new ViewModelForLookup()
                        {
                            TalvabexViewModel = coupon,
                            Key = coupon.OnlineCode
                        });
                    });

                    foreach (var giftCard in _parameters.GiftCards)
                    {
                        var giftCardViewModel = new GiftCardDetailViewModel(Scope, Scope.Resolve<IQrCodeService>());
                        giftCardViewModel.Prepare(new GiftCardDetailViewModel.Parameters { GiftCard = giftCard });
                        allViewModels.Add(new ViewModelForLookup()
                        {
                            TalvabexViewModel = giftCardViewModel,
                            Key = giftCardViewModel.GiftCardNumber
                        });
                    }

                    string lookupKey = string.Empty;

                    // Member, or any other type without a case, leaves the key empty, and GetIndex
                    // then returns 0.
                    switch (_parameters.SelectedTicketType)
                    {
                        case TicketType.MovieTicket:
                        case TicketType.ConcessionTicket:
                        case TicketType.SIATTicket:
                            lookupKey = _parameters.ConfirmationNumber.ToString();
                            break;

                        case TicketType.Coupon:
                            lookupKey = _parameters.CouponNumber;
                            break;

                        case TicketType.GiftCard:
                            lookupKey = _parameters.GiftCardNumber;
                            break;
                    }

                    // Views are taken from the lookup list in the same order, so a key's index in
                    // allViewModels is also its index in Tickets.
                    Tickets = new ObservableRangeCollection<TalvabexViewModel>(allViewModels.Select(x => x.TalvabexViewModel).ToList());
                    // The new collection is a different object from the one the constructor passed
                    // to MakeThreadSafe, so the call is repeated for it.
                    MakeThreadSafe(Tickets);
                    AllowScrolling = Tickets.Count > 1;
                    ScrollToIndex = GetIndex(allViewModels, lookupKey, _parameters.SelectedTicketType);
                }
            }
            catch (Exception ex)
            {
                // A failure is logged and whatever was assigned before it stays on screen; the
                // finally block still clears IsBusy.
                MobileApp.Instance.LogException(ex);
            }
            finally
            {
                IsBusy = false;
            }
        }

        // we need to scroll to where the index is for the item, i.e. 1 if they start at the first ticket at 0
        private int GetIndex(List<ViewModelForLookup> viewModels, string lookupKey, TicketType ticketType)
        {
            // Blank keys go to the first item rather than searching.
            if (string.IsNullOrWhiteSpace(lookupKey))
            {
                return 0;
            }

            // FindIndex returns the first case-insensitive match or -1 when none matches.
            int index = viewModels.FindIndex(vm => string.Equals(vm.Key, lookupKey, StringComparison.OrdinalIgnoreCase));

            // For a concession request the key is the confirmation number, which first matches the
            // movie ticket; when that showtime has concessions OrganizeTickets puts its concession
            // ticket right after it, so a match at 2 returns 3. A miss (-1) becomes 0 here.
            if (ticketType == TicketType.ConcessionTicket)
            {
                return index + 1;
            }

            return index;
        }

        private async Task<List<TicketViewModel>> GetTickets(DateTime showtimeDate, int showTimeId, long confirmationNumber, TicketType ticketType)
        {
            // For a showtime on another day the window is a full day either side, so a showtime at
            // 19:00 is searched from 19:00 the day before to 19:00 the day after.
            var startCutOff = showtimeDate.AddDays(-1);
            var endCutOff = showtimeDate.AddDays(1);
            // For today the window runs from an hour ago to 05:59:59 tomorrow; at 14:30 that is
            // 13:30 today to just before 06:00 tomorrow.
            if (showtimeDate.Date.CompareTo(DateTime.Today) == 0)
            {
                startCutOff = DateTime.Now.AddMinutes(-60);
                endCutOff = DateTime.Now.Date.AddDays(1).AddHours(5).AddMinutes(59).AddSeconds(59);
            }
            var myConfirmationMinis = await Account.Instance.GetConfirmationMinis(startCutOff,
                                                                                        endCutOff, true);

            // Refunds are filtered out by ExcludeRefunds before any view models are built.
            var ticketConfirmationMinis = myConfirmationMinis.TicketConfirmationMinis.ExcludeRefunds();
            var concessionConfirmationMinis = myConfirmationMinis.ConcessionConfirmationMinis.ExcludeRefunds();

            List<ConcessionConfirmationMiniViewModel> concessionConfirmationMiniViewModels = new List<ConcessionConfirmationMiniViewModel>();
 
            List<ConfirmationShowtimeMiniViewModel> confirmationShowtimeMiniViewModels = new List<ConfirmationShowtimeMiniViewModel>();
            if (showtimeDate.Date.CompareTo(DateTime.Today) == 0)
            {
                // Concession orders are limited to the requested showtime in both branches.
                concessionConfirmationMiniViewModels = concessionConfirmationMinis.Where(c => c.ShowTimeId == showTimeId).ToList()
                                                                                  ?.ToConcessionConfirmationMiniViewModels(Scope, startCutOff, endCutOff);
                // For today every ticket confirmation in the window is shown, not only the
                // requested confirmation number.
                confirmationShowtimeMiniViewModels = ticketConfirmationMinis.ToShowtimeMiniViewModels(Scope, startCutOff, endCutOff);
            }
            else
            {
                concessionConfirmationMiniViewModels = concessionConfirmationMinis.Where(c => c.ShowTimeId == showTimeId).ToList()
                                                                                  ?.ToConcessionConfirmationMiniViewModels(Scope, startCutOff, endCutOff);

                // On other days only the confirmation whose number matches is used for a movie
                // ticket request.
                var confirmationViewModel = ticketConfirmationMinis.FirstOrDefault(tc => tc.Confirmation == confirmationNumber);

                // Types other than MovieTicket and SIATTicket leave the showtime list empty, and
                // because OrganizeTickets adds concessions only per showtime, the result is then
                // empty.
                switch (ticketType)
                {
                    case TicketType.MovieTicket:
                        confirmationShowtimeMiniViewModels = confirmationViewModel.ToShowtimeMiniViewModels(Scope);
                        break;
                    // For a SIAT request the confirmation number is not used; the first
                    // confirmation with any showtime matching showTimeId is taken.
                    case TicketType.SIATTicket:
                        var ticketConfirmationList = new List<TicketConfirmationMini>();
                        foreach (var tc in ticketConfirmationMinis)
                        {
                            if (tc.ShowtimeMinis.Exists(s => s.ShowTimeId == showTimeId))
                            {
                                ticketConfirmationList.Add(tc);
                            }
                        }

                        confirmationViewModel = ticketConfirmationList.FirstOrDefault();
                        confirmationShowtimeMiniViewModels = confirmationViewModel.ToShowtimeMiniViewModels(Scope);
                        break;
                }
                
            }

            return OrganizeTickets(confirmationShowtimeMiniViewModels, concessionConfirmationMiniViewModels);
        }

        // This formats the tickets so we have the barcode ticket then the concession ticket after
        private List<TicketViewModel> OrganizeTickets(List<ConfirmationShowtimeMiniViewModel> confirmationShowtimeMiniViewModels, List<ConcessionConfirmationMiniViewModel> SIATOrders)
        {
            // Builds the output in showtime order: each movie ticket, then its own concession
            // ticket if any, then SIAT concession orders for that showtime.
            var tickets = new List<TicketViewModel>();
            var concessionMiniViewModel = new List<ConcessionConfirmationMiniViewModel>();
            // Null or empty SIAT input skips the per-showtime matching.
            var hasSIAT = SIATOrders != null && SIATOrders.Count > 0;
            var addedSIATOrders = new List<ConcessionConfirmationMiniViewModel>();

            // A null showtime list gives an empty result even when SIAT orders were given.
            if (confirmationShowtimeMiniViewModels != null)
            {
                foreach (var confirmationShowtimeMiniViewModel in confirmationShowtimeMiniViewModels.ToTicketViewModels(Scope))
                {
                    tickets.Add(confirmationShowtimeMiniViewModel);
                    if (confirmationShowtimeMiniViewModel.ConfirmationShowtimeMiniViewModel.HasConcessions)
                    {
                        tickets.Add(confirmationShowtimeMiniViewModel.ConfirmationShowtimeMiniViewModel.ToConcessionTicketViewModel(Scope));
                    }

                    if (hasSIAT)
                    {
                        concessionMiniViewModel = SIATOrders.Where(x => x.ShowTimeId == confirmationShowtimeMiniViewModel.ConfirmationShowtimeMiniViewModel.ShowTimeId).ToList();
                        
                        if (concessionMiniViewModel != null && concessionMiniViewModel.Count > 0)
                        {
                            // This is need to remove duplicate ticket for iOS
                            concessionMiniViewModel.RemoveAll(dupe => addedSIATOrders.Exists(siat => siat.Confirmation == dupe.Confirmation && siat.ShowTimeId == dupe.ShowTimeId));

                            if (concessionMiniViewModel != null && concessionMiniViewModel.Count > 0)
                            {
                                tickets.AddRange(concessionMiniViewModel.ToConcessionViewModel(Scope));
                                // Recorded here so later tickets for the same showtime skip it.
                                addedSIATOrders.AddRange(concessionMiniViewModel);
                            }
                            
                        }

                    }
                }
            }
            return tickets;
        }

        /// <summary>
        /// Async void because it is a message callback; errors are caught here, since none can
        /// reach the sender.
        /// </summary>
        private async void OnTicketUpdated(object r, TicketUpdatedMessage message)
        {
            // Saved before the update so iOS can be returned to the same item afterward.
            int currPosition = ScrollToIndex;
            try
            {
                // ResetSource is set false before the update and true in finally, so the view sees
                // both changes even when the update fails.
                ResetSource = false;
                await UpdateTicketConfirmation(message.TicketConfirmationNumber);
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
            finally
            {
                ResetSource = true;
                if (Xamarin.Forms.Device.RuntimePlatform == "iOS")
                {
                    ScrollToIndex = currPosition;
                }
                // Raised by hand because items are replaced in place and the Tickets property
                // itself does not change.
                RaisePropertyChanged(nameof(Tickets));
            }
        }

        // Called by movie detail that is used by SIAT orders
        private async void OnClosePageMessage(object r, ClosePageMessage msg)
        {
            await Close();
        }

        private async Task UpdateTicketConfirmation(long ticketConfirmationNumber)
        {
            try
            {
                var client = new CustomerClient();
                // Confirmations are looked up by the signed-in customer's email together with the
                // confirmation number.
                var confirmationResponse = await client.ConfirmationAsync(Account.Instance.Customer.Email, ticketConfirmationNumber);
                if (confirmationResponse.Data != null)
                {
                    var confirmation = confirmationResponse.Data;
                    // The local account copy is updated before the displayed items are replaced.
                    Account.Instance.SaveTicketConfirmationLocally(confirmation); // update the local account's copy

                    foreach (var ticketViewModel in confirmation.ToShowtimeMiniViewModels(Scope).ToTicketViewModels(Scope)) // we want to first convert these so we have a TicketViewModel   
                    {
                        // Iterates a snapshot because assigning through the indexer changes the
                        // collection, which would break enumeration of the live one.
                        foreach (var ticket in Tickets.ToList())    // iterate through our Tickets currently displayed with the old data
                        {
                            // Only movie tickets with the same showtime and confirmation are
                            // replaced, at their existing index; concession, coupon and gift card
                            // items are left as they were.
                            if (ticket is MovieTicketViewModel && ((MovieTicketViewModel)ticket).ShowtimeId == ticketViewModel.ShowtimeId &&
                                ((MovieTicketViewModel)ticket).ConfirmationNumber == ticketConfirmationNumber)
                            {
                                var index = Tickets.IndexOf(ticket);
                                Tickets[index] = ticketViewModel;   // update the newly retreived data
                                ticketViewModel.RaiseAllPropertiesChanged();
                            }
                        }
                    }
                }
            }
            catch(Exception e)
            {
                // Errors are logged and swallowed, so OnTicketUpdated's own catch does not see
                // failures from this method.
                MobileApp.Instance.LogException(e);
            }
        }

        private List<TicketConfirmationMini> GetMockTicketMinis()
        {
            var ticketMinis = new List<TicketConfirmationMini>();
            return ticketMinis;
        }

        private List<ConcessionConfirmationMini> GetMockConcessionMinis()
        {
            var concessionMinis = new List<ConcessionConfirmationMini>();
            return concessionMinis;
        }

        public class Parameter
        {
            public int ShowTimeId { get; set; }
            public long ConfirmationNumber { get; set; }    // this is the ticket number we want to scroll to in the list
            public string OrderNumber { get; set; }
            public string GiftCardNumber { get; set; }
            public string CouponNumber { get; set; }
            public TicketType SelectedTicketType { get; set; }
            /// <summary>
            /// When null and no showtime view models are supplied, no fetch runs.
            /// </summary>
            public DateTime? ShowtimeDate { get; set; }
            public bool AddLoyaltyMemberInfo { get; set; } = false;
            /// <summary>
            /// When true, Stop leaves the brightness raised, though sleep still restores it.
            /// </summary>
            public bool HoldScreenBrightness { get; set; } = false;

            public List<ConfirmationShowtimeMiniViewModel> ConfirmationShowtimeMiniViewModels { get; set; }
            public List<ConcessionConfirmationMiniViewModel> ConcessionConfirmationMiniViewModels { get; set; }
            public List<TicketConfirmationMini> TicketConfirmationMinis { get; set; }
            public List<GiftCard> GiftCards { get; set; }
            public List<LoyaltyCustomerRewardMiniViewModel> CouponMinis { get; set; }
        }

        /// <summary>
        /// Pairs each displayed view model with the string GetIndex matches against: confirmation
        /// number, loyalty ID, coupon online code or gift card number.
        /// </summary>
        public class ViewModelForLookup
        {
            public string Key { get; set; }

            public TalvabexViewModel TalvabexViewModel { get; set; }
        }

        public enum TicketType
        {
            MovieTicket,
            ConcessionTicket,
            SIATTicket,
            GiftCard,
            Coupon,
            /// <summary>
            /// Has no case in the lookup key switch, so a Member request opens on the first item.
            /// </summary>
            Member
        }
    }

}
