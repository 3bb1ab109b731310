using System;
using Xamarin.Forms.Xaml;
using Xamarin.Forms;

using Lanrovo.Mobile.Forms.ViewModels;

namespace Lanrovo.Mobile.Forms.Views
{
    /// <summary>
    /// A webview page to allow for cancellation of their subscription membership.
    /// </summary>
    public class SubscriptionsCancelPage : TalvabexWebViewPage<SubscriptionsCancelViewModel>
    {
        /// <summary>
        /// Latches on the first cancel-complete URL so the confirmation command runs at most once;
        /// nothing in this page resets it.
        /// </summary>
        private bool _cancelProcessed;

        /// <summary>
        /// Starts empty rather than null so the Contains check in OnBackButtonPressed works before
        /// any page loads.
        /// </summary>
        public string LastUrlLoaded { get; set; } = "";

        public SubscriptionsCancelPage() : base()
        {
            _cancelProcessed = false;
        }

        protected override void OnWebViewNavigating(object sender, WebNavigatingEventArgs e)
        {
            // must be the first thing
            base.OnWebViewNavigating(sender, e);

            // Recorded before the checks below, so even a URL whose navigation gets cancelled
            // becomes the last URL.
            LastUrlLoaded = e.Url;

            // subscription membership was cancelled
            if (ViewModel.IsCancelSubscriptionCompleteUrl(e.Url))
            {
                // stop this navigation from happening on the web page
                // since we're using this URL for other purposes
                WebViewControl.CancelWebViewNavigation(e);

                // make sure cancel process only gets processed once, so this page
                // can be re-used in the future
                if (!_cancelProcessed)
                {
                    _cancelProcessed = true;

                    // show confirmation
                    ViewModel.CancelMembershipCompleteCommand.Execute(null);
                }

                return;
            }

            // subscription membership was successfully changed
            if (ViewModel.IsChangeSubscriptionCompleteUrl(e.Url))
            {
                // stop this navigation from happening on the web page
                // since we're using this URL for other purposes
                WebViewControl.CancelWebViewNavigation(e);

                // show confirmation
                ViewModel.ChangeMembershipCompleteCommand.Execute(null);

                return;
            }

            // subscription pause was successfully changed
            if (ViewModel.IsPauseSubscriptionCompleteUrl(e.Url))
            {
                // stop this navigation from happening on the web page
                // since we're using this URL for other purposes
                WebViewControl.CancelWebViewNavigation(e);

                // show confirmation
                ViewModel.PauseSubscriptionCompleteCommand.Execute(null);

                return;
            }

            // member decided not to cancel their subscription anymore
            if (ViewModel.IsCancelSubscriptionStoppedUrl(e.Url))
            {
                // if already on the subscription management page, close
                // otherwise, continue with current page
                if (WebViewControl.WebView.CanGoBack)
                {
                    WebViewControl.CancelWebViewNavigation(e);
                    WebViewControl.WebView.GoBack();
                }
                else
                {
                    // With no web history to return to, the stopped URL closes the whole page
                    // instead.
                    ViewModel.Close();
                }

                return;
            }

            // otherwise use the normal navigation rules
        }

        protected override void OnWebViewNavigated(object sender, WebNavigatedEventArgs e)
        {
            // must be the first thing
            base.OnWebViewNavigated(sender, e);

            // Overwrites the value from OnWebViewNavigating with the URL that actually finished
            // loading.
            LastUrlLoaded = e.Url;
        }

        protected override bool OnBackButtonPressed()
        {
            // In the shopping cart, or with no web history, the press gets the page's default
            // handling; otherwise it steps back in the site and is consumed.
            if (this.LastUrlLoaded.Contains("mobileshoppingcart") || !WebViewControl.WebView.CanGoBack)
                return base.OnBackButtonPressed();

            WebViewControl.WebView.GoBack();
            return true;
        }
    }
}
