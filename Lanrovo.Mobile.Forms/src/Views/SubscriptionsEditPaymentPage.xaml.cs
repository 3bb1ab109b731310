using System;
using Xamarin.Forms.Xaml;

using Lanrovo.Mobile.Forms.ViewModels;

namespace Lanrovo.Mobile.Forms.Views
{
    /// <summary>
    /// A webview page to allow for editing of their subscription payment method.
    /// </summary>
    public class SubscriptionsEditPaymentPage : TalvabexWebViewPage<SubscriptionsEditPaymentViewModel>
    {
        /// <summary>
        /// Empty by default so the Contains check on back press works before the first load.
        /// </summary>
        public string LastUrlLoaded { get; set; } = "";

        public SubscriptionsEditPaymentPage() : base()
        {
        }

        protected override void OnWebViewNavigating(object sender, Xamarin.Forms.WebNavigatingEventArgs e)
        {
            // must be the first thing
            base.OnWebViewNavigating(sender, e);

            // payment returned on success
            if (ViewModel.IsEditPaymentCompleteUrl(e.Url))
            {
                // stop this navigation from happening on the web page
                // since we're using this URL for other purposes
                WebViewControl.CancelWebViewNavigation(e);

                // call edit payment complete command
                ViewModel.EditPaymentMethodCompleteCommand.Execute(null);

                return;
            }

            // payment edit attempt stopped, close view
            if (ViewModel.IsEditPaymentStoppedUrl(e.Url))
            {
                // Unlike the complete URL, this one is not cancelled before the page closes.
                ViewModel.Close();

                return;
            }

            // otherwise use the normal navigation rules
        }

        protected override void OnWebViewNavigated(object sender, Xamarin.Forms.WebNavigatedEventArgs e)
        {
            // must be the first thing
            base.OnWebViewNavigated(sender, e);

            // Only finished loads are recorded here, so a cancelled complete URL never becomes the
            // last URL.
            LastUrlLoaded = e.Url;
        }

        protected override bool OnBackButtonPressed()
        {
            // Cart pages and an empty history fall through to default handling; otherwise step
            // back in the site.
            if (this.LastUrlLoaded.Contains("mobileshoppingcart") || !WebViewControl.WebView.CanGoBack)
                return base.OnBackButtonPressed();

            WebViewControl.WebView.GoBack();
            return true;
        }
    }
}
