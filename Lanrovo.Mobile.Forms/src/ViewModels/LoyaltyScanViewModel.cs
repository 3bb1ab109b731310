/*
 * Builds the ordered list of cards shown in the scan modal from the parameter passed to Prepare.
 * The loyalty QR code comes first. Then, for each of today's showtimes, come its ticket, a
 * concession ticket when the showtime has concessions, and its SIAT orders, each order added only
 * once. Coupons and then gift cards follow. Scrolling is allowed only when there is more than one
 * card, and CloseModal closes the modal.
 */
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using CommunityToolkit.Mvvm.Input;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public partial class LoyaltyScanViewModel : TalvabexViewModel<LoyaltyScanViewModel.Parameter>
    {
        public class Parameter
        {
            public List<ConfirmationShowtimeMiniViewModel> TodayShowtimes { get; set; }
            public List<TicketConfirmationMini> Tickets { get; set; }
            public List<ConcessionConfirmationMiniViewModel> SIATOrders { get; set; }
            public List<GiftCard> GiftCards { get; set; }
            public List<LoyaltyCustomerRewardMiniViewModel> Coupons { get; set; }
        }

        private int _scrollToIndex;
        /// <summary>
        /// A plain List: Prepare adds to it in place, which raises no change notification; only
        /// assigning Items does.
        /// </summary>
        private List<TalvabexViewModel> _items;
        private bool _allowScrolling;

        private IQrCodeService _qrCodeService;

        public int ScrollToIndex
        {
            get => _scrollToIndex;
            set
            {
                _scrollToIndex = value;
                RaisePropertyChanged(nameof(ScrollToIndex));
            }
        }

        public List<TalvabexViewModel> Items
        {
            get => _items;
            set
            {
                _items = value;
                RaisePropertyChanged(nameof(Items));
            }
        }

        public bool AllowScrolling
        {
            get => _allowScrolling;
            set
            {
                _allowScrolling = value;
                RaisePropertyChanged(nameof(AllowScrolling));
            }
        }
        
        /// <summary>
        /// The toolkit generates CloseModalCommand from this method.
        /// </summary>
        [RelayCommand]
        private async Task CloseModal()
        {
            await Close();
        }

        

        public LoyaltyScanViewModel(ILifetimeScope scope, IQrCodeService qrCodeService) : base(scope)
        {
            _qrCodeService = qrCodeService;
            Items = new List<TalvabexViewModel>();
            
        }

        public override void Prepare(Parameter parameter)
        {
            // With a null parameter nothing is added, Items stays empty and AllowScrolling stays
            // false.
            if (parameter != null)
            {
                IsBusy = true;

                List<ConfirmationShowtimeMiniViewModel> todayShowtimes = parameter.TodayShowtimes;

                var loyaltyQRVm = new LoyaltyQRCodeViewModel(Scope, _qrCodeService);
                // Added before everything else, so the loyalty QR code is always the first card.
                Items.Add(loyaltyQRVm);

                var tickets = todayShowtimes.ToTicketViewModels(Scope);
                var addedSIATOrders = new List<ConcessionConfirmationMiniViewModel>();
                foreach (var ticket in tickets)
                {                  
                    Items.Add(ticket);

                    if (ticket.ConfirmationShowtimeMiniViewModel.HasConcessions)
                    {
                        Items.Add(ticket.ConfirmationShowtimeMiniViewModel.ToConcessionTicketViewModel(Scope));
                    }

                    if (parameter.SIATOrders != null && parameter.SIATOrders.Count > 0)
                    {
                        // Picks only the orders whose ShowTimeId matches this ticket's showtime.
                        var siatOrdersForShowTime = parameter.SIATOrders.Where(s => s.ShowTimeId == ticket.ShowtimeId).ToList();

                        if (siatOrdersForShowTime != null && siatOrdersForShowTime.Count > 0)
                        {
                            //check for duplicates
                            siatOrdersForShowTime.RemoveAll(dupe => addedSIATOrders.Exists(siat => siat.Confirmation == dupe.Confirmation && siat.ShowTimeId == dupe.ShowTimeId));
                            if (siatOrdersForShowTime != null && siatOrdersForShowTime.Count > 0)
                            {
                                Items.AddRange(siatOrdersForShowTime.ToConcessionViewModel(Scope));
                                addedSIATOrders.AddRange(siatOrdersForShowTime);
                            }
                        }
                    }
                }

                if (parameter.Coupons != null && parameter.Coupons.Count > 0)
                {
                    // Coupons already arrive as view models, so they are added as they are.
                    Items.AddRange(parameter.Coupons);
                }

                if (parameter.GiftCards != null && parameter.GiftCards.Count > 0)
                {
                    parameter.GiftCards.ForEach(gc =>
                    {
                        // Each gift card gets its own detail view model, using a QR code service
                        // resolved from Scope, and is prepared with that card.
                        var giftCardViewModel = new GiftCardDetailViewModel(Scope, Scope.Resolve<IQrCodeService>());
                        giftCardViewModel.Prepare(new GiftCardDetailViewModel.Parameters { GiftCard = gc });
                        Items.Add(giftCardViewModel);
                    });
                }

                // The QR card is always present, so scrolling turns on only when at least one
                // ticket, order, coupon or gift card was added.
                AllowScrolling = Items.Count > 1;

                IsBusy = false;
            }
        }

        
    }
}
