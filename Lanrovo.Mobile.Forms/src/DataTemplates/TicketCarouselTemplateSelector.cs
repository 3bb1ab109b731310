/*
 * Maps each kind of scannable carousel item (movie ticket, concession, loyalty QR code, gift card,
 * reward coupon) to the View that displays it.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Mobile.Forms.Views.DataTemplates;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.DataTemplates
{
    public class TicketCarouselTemplateSelector : ViewDataTemplateSelector
    {
        public TicketCarouselTemplateSelector()
        {
            // Each item type can be registered only once, because a repeated type throws when it
            // is added to the base map.
            Register<MovieTicketViewModel, TodaysTicketBarcodeScanItemTemplate>();
            Register<ConcessionTicketViewModel, ConcessionsBarcodeScanItemTemplate>();
            Register<LoyaltyQRCodeViewModel, LoyaltyScanItemTemplate>();
            Register<GiftCardDetailViewModel, GiftCardItemTemplate>();
            Register<LoyaltyCustomerRewardMiniViewModel, CouponItemTemplate>();
        }
    }
}
