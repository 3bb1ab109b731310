using System;
using Xamarin.Forms.Xaml;

using Lanrovo.Mobile.Forms.ViewModels;
using CommunityToolkit.Mvvm.Input;

namespace Lanrovo.Mobile.Forms.Views
{
    /// <summary>
    /// A webview page to allow for subscription membership signup.
    /// </summary>
    public class SubscriptionsSignupPage : TalvabexWebViewPage<SubscriptionsSignupViewModel>
    {
        public string LastUrlLoaded { get; set; } = "";

        public SubscriptionsSignupPage() : base()
        {
        }

        /// <summary>
        /// Only the sign-in URL is intercepted before loading; the confirmation check runs after
        /// load in OnWebViewNavigated.
        /// </summary>
        protected override void OnWebViewNavigating(object sender, Xamarin.Forms.WebNavigatingEventArgs e)
        {
            // must be the first thing
            base.OnWebViewNavigating(sender, e);

            // signup page is loading, which means the member needs to sign in first, so show that
            // we want to stay on this page so that signup can continue after successful sign in
            if (ViewModel.IsSignInUrl(e.Url))
            {
                // stop this navigation from happening on the web page
                // since we're using this URL for other purposes
                WebViewControl.CancelWebViewNavigation(e);

                // show login page
                ViewModel.ShowLoginCommand.Execute(null);

                return;
            }

            // otherwise use the normal navigation rules
        }

        protected override void OnWebViewNavigated(object sender, Xamarin.Forms.WebNavigatedEventArgs e)
        {
            // must be the first thing
            base.OnWebViewNavigated(sender, e);

            // Completion is detected after the page finishes loading, so the confirmation URL
            // stays displayed and is passed to the command.
            LastUrlLoaded = e.Url;

            // if we made it to the confirmation URL, then show confirmation
            if (ViewModel.IsSignUpCompleteUrl(e.Url))
            {
                // show payment confirmation page
                ViewModel.ShowConfirmationCommand.Execute(e.Url);

                return;
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // Cart pages and an empty history fall through to default handling; otherwise step
            // back in the site and consume the press.
            if (this.LastUrlLoaded.Contains("mobileshoppingcart") || !WebViewControl.WebView.CanGoBack)
                return base.OnBackButtonPressed();

            WebViewControl.WebView.GoBack();
            return true;
        }
    }
}
