/*
 * Builds the ticket confirmation page's visual tree at run time from its XAML and binds each named
 * element to a field of this partial class. The page is typed to the purchase-confirmation view
 * model through its generic base page. Loading has to come first, because the name lookups that
 * follow can only find elements that load created.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using CommunityToolkit.Mvvm.Input;
using FFImageLoading.Forms;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;
using System.Runtime.CompilerServices;
using Xamarin.Essentials;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class TicketConfirmationPage : TalvabexContentPage<BuyTicketsConfirmationViewModel>
    {
        #region Runtime

        /// <summary>
        /// Parses the XAML tied to this page type, then fills each element field by name. Call it
        /// once, before any code reads those fields, because this method is what sets them.
        /// </summary>
        private void __InitComponentRuntime() {
            // Creates the page's elements from its XAML and registers their x:Name values, which
            // every FindByName call below depends on.
            this.LoadFromXaml(typeof(TicketConfirmationPage));
            this.ticketConfirmationPage = this.FindByName<TalvabexContentPage<Lanrovo.Mobile.Forms.ViewModels.BuyTicketsConfirmationViewModel>>("ticketConfirmationPage");
            this.MainScrollView = this.FindByName<Xamarin.Forms.ScrollView>("MainScrollView");
            this.MainStack = this.FindByName<Xamarin.Forms.StackLayout>("MainStack");
            this.LoadErrorStack = this.FindByName<Xamarin.Forms.StackLayout>("LoadErrorStack");
            this.PurchaseLoadErrorLabel = this.FindByName<Lanrovo.Mobile.Forms.CustomElements.ThemeLabel>("PurchaseLoadErrorLabel");
            this.PurchaseErrorDescLabel = this.FindByName<Lanrovo.Mobile.Forms.CustomElements.ThemeLabel>("PurchaseErrorDescLabel");
            this.RetryLoadButton = this.FindByName<Xamarin.Forms.Button>("RetryLoadButton");
            this.ErrorConfirmationImage = this.FindByName<Xamarin.Forms.Image>("ErrorConfirmationImage");
            this.ErrorConfirmationNumberLabel = this.FindByName<Lanrovo.Mobile.Forms.CustomElements.ThemeLabel>("ErrorConfirmationNumberLabel");
            this.SignInLayout = this.FindByName<Xamarin.Forms.StackLayout>("SignInLayout");
            // Each lookup requests the element's declared type, and the sign-in template and MFA
            // card are custom views, not stock Xamarin.Forms controls.
            this.SignedOutUserTemplate = this.FindByName<SignedOutUserTemplate>("SignedOutUserTemplate");
            this.TicketConfirmationStack = this.FindByName<Xamarin.Forms.StackLayout>("TicketConfirmationStack");
            this.ConfirmationHeaderLabel = this.FindByName<Xamarin.Forms.Label>("ConfirmationHeaderLabel");
            this.CustomerQrCodeDFBImageView = this.FindByName<Xamarin.Forms.Image>("CustomerQrCodeDFBImageView");
            this.CustomerQrCodeImageView = this.FindByName<Xamarin.Forms.Image>("CustomerQrCodeImageView");
            this.imgWallet = this.FindByName<Xamarin.Forms.Image>("imgWallet");
            this.CustomerRefundQrCodeImageView = this.FindByName<Xamarin.Forms.Image>("CustomerRefundQrCodeImageView");
            this.MovieRepeater = this.FindByName<Xamarin.Forms.StackLayout>("MovieRepeater");
            this.headerLabel = this.FindByName<Xamarin.Forms.Label>("headerLabel");
            this.MFAEnablePanel = this.FindByName<MFAEnableCardView>("MFAEnablePanel");
            this.AldevikViewContainerLayout = this.FindByName<Xamarin.Forms.StackLayout>("AldevikViewContainerLayout");
            this.LoyaltyMessagesStack = this.FindByName<Xamarin.Forms.StackLayout>("LoyaltyMessagesStack");
            this.TotalMessageLabel = this.FindByName<Xamarin.Forms.Label>("TotalMessageLabel");
            this.LoyaltyMessagesRepeater = this.FindByName<Xamarin.Forms.StackLayout>("LoyaltyMessagesRepeater");
        }
        #endregion
    }
}
