/*
 * Wraps one buy-x-get-y promotion for display and offers two async commands: one copies the
 * promotion code to the device clipboard and then shows a toast, and the other navigates to the
 * promotion's call-to-action URL.
 */
using System;
using System.Windows.Input;
using Autofac;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Xamarin.Essentials;
using System.Threading.Tasks;
using Lanrovo.Mobile.Forms.Services;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class BxGyPromoViewModel : TalvabexViewModel
    {
        public BxGyPromo Promo { get; }
        public ICommand CopyPromoCodeCommand { get; }
        public ICommand ViewMoreDetailsCommand { get; }

        public BxGyPromoViewModel(ILifetimeScope scope, BxGyPromo promo) : base(scope)
        {
            Promo = promo;
            CopyPromoCodeCommand = SetupAsyncCommand(CopyPromoCodeHandler);
            ViewMoreDetailsCommand = SetupAsyncCommand(ViewMoreDetailsHandler);
        }

        private async Task CopyPromoCodeHandler()
        {
            // Promo?. keeps a null promotion from throwing on this line, and the toast appears
            // only after the clipboard write has completed.
            await Clipboard.SetTextAsync(Promo?.BxGyPromotionCode);
            ShowToast("Promo Code Copied to Clipboard");
        }

        private async Task ViewMoreDetailsHandler()
        {
            await Navigate(Promo.CTAUrl);
        }
    }
}
