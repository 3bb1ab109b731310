/*
 * Binds the page's named XAML elements to view model properties, so flags on the view model choose
 * between a load-error panel with retry, a sign-in panel and the confirmation panel.
 */
using Lanrovo.Mobile.Forms.CustomElements;
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConcessionsConfirmationSummaryPage : TalvabexContentPage<BuyConcessionsConfirmationViewModel>
    {
        /// <summary>
        /// Paths are strings resolved against the BindingContext, so a renamed view model property
        /// leaves its element unbound instead of failing the build.
        /// </summary>
        private void ApplyBindings()
        {
            this.SetBinding(TitleProperty, "Title");
            this.SetBinding(IsBusyProperty, "IsBusy");

            // Each panel follows its own flag, and nothing here keeps them exclusive.
            LoadErrorStack.SetBinding(IsVisibleProperty, "ShowLoadErrorLayout");
            PurchaseLoadErrorLabel.SetBinding(Label.TextProperty, "PurchaseLoadErrorHeader");
            PurchaseErrorDescLabel.SetBinding(Label.TextProperty, "PurchaseLoadErrorDescription");
            RetryLoadButton.SetBinding(Button.CommandProperty, "RetryLoadConfirmation");
            ErrorConfirmationNumberLabel.SetBinding(Label.TextProperty, "ConfirmationId");

            SignInLayout.SetBinding(IsVisibleProperty, "ShowSignInLayout");

            ConfirmationStack.SetBinding(IsVisibleProperty, "ShowConfirmationLayout");
            ConfirmationHeaderLabel.SetBinding(Label.TextProperty, "ConfirmationHeader");
        }
    }
}
