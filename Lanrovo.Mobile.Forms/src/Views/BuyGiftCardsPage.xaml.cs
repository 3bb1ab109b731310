/*
 * Hosts a gift-card purchase web view: each navigation shows progress and hides the view, and the
 * view reappears only after a successful load.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BuyGiftCardsPage
    {
        public BuyGiftCardsPage()
        {
            InitializeComponent();
        }

        void OnWebViewNavigating(object sender, WebNavigatingEventArgs eventArgs) 
        {
            ViewModel.ShowProgress();
            BuyGiftsWebView.IsVisible = false;
        }

        void OnWebViewNavigated(object sender, WebNavigatedEventArgs eventArgs) 
        {
            ViewModel.DismissProgress();

            // On a failed or cancelled navigation the progress is still dismissed, but the web
            // view stays hidden.
            if (eventArgs.Result == WebNavigationResult.Success)
            {
                BuyGiftsWebView.IsVisible = true;
            }
        }
    }
}
