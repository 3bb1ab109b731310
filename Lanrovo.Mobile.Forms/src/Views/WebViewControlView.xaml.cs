/*
 * Wraps a web view together with an activity indicator and exposes its URL, HTTP headers and error
 * command as bindable properties. When navigation starts, the indicator replaces the page. When
 * navigation ends, the page comes back, and the event is passed on to this view's own subscribers.
 * CancelWebViewNavigation cancels a navigation, and on Android it sets a flag that makes the next
 * Navigated handler step back one page.
 */
using Lanrovo.Framework.Enums.Mobile;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WebViewControlView : TalvabexContentView
    {
        public static readonly BindableProperty WebViewUrlProperty =
            BindableProperty.Create("WebViewUrl", typeof(string), typeof(WebViewControlView), null, BindingMode.TwoWay);

        /// <summary>
        /// The default is a single Dictionary instance created once, when this static field is
        /// initialised.
        /// </summary>
        public static readonly BindableProperty WebViewHttpHeadersProperty =
            BindableProperty.Create("WebViewHttpHeaders", typeof(IDictionary<string, string>), typeof(WebViewControlView), new Dictionary<string, string>(), BindingMode.TwoWay);

        public static readonly BindableProperty OnWebViewErrorCommandProperty =
            BindableProperty.Create("OnWebViewErrorCommand", typeof(ICommand), typeof(WebViewControlView), null, BindingMode.TwoWay);

        // Android flag used to fix a rendering issue when the user re-opens the previously cancelled page
        private bool _androidCancelWasRequested = false;

        public string WebViewUrl
        {
            get { return GetValue(WebViewUrlProperty) as string; }
            set { SetValue(WebViewUrlProperty, value); }
        }

        public IDictionary<string, string> WebViewHttpHeaders
        {
            get { return GetValue(WebViewHttpHeadersProperty) as IDictionary<string, string>; }
            set { SetValue(WebViewHttpHeadersProperty, value); }
        }

        public ICommand OnWebViewErrorCommand
        {
            get { return GetValue(OnWebViewErrorCommandProperty) as ICommand; }
            set { SetValue(OnWebViewErrorCommandProperty, value); }
        }

        public event EventHandler<WebNavigatingEventArgs> OnWebViewControlNavigating;
        public event EventHandler<WebNavigatedEventArgs> OnWebViewControlNavigated;

        /// <summary>
        /// Gives callers direct access to the web view element named webView.
        /// </summary>
        public CustomElements.TalvabexWebView WebView
        {
            get { return this.webView; }
        }

        public WebViewControlView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the indicator before subscribers see the event, so a subscriber can still cancel
        /// through CancelWebViewNavigation.
        /// </summary>
        public virtual void OnTalvabexWebViewNavigating(object sender, WebNavigatingEventArgs e)
        {
            ToggleActivityIndicator(true);
            OnWebViewControlNavigating?.Invoke(sender, e);
        }

        public virtual void OnTalvabexWebViewNavigated(object sender, WebNavigatedEventArgs e)
        {
            ToggleActivityIndicator(false);
            OnWebViewControlNavigated?.Invoke(sender, e);

            // On Android, the first Navigated after a cancel returns the web view to the previous
            // page when its history allows.
            if (_androidCancelWasRequested && MobileApp.Instance.Platform == Lanrovo.Framework.Enums.Mobile.Platform.Android)
            {
                // Cleared before GoBack so that the Navigated raised by going back does not
                // trigger another GoBack.
                _androidCancelWasRequested = false;

                // The web view won't change it's URL until the
                // cancelled page is navigated too (forward or backward)

                if (WebView.CanGoBack)
                {
                    WebView.GoBack();
                }
            }
        }

        /// <summary>
        /// Indicator and web view always take opposite visibility: true shows the spinning
        /// indicator and hides the page, and false does the reverse.
        /// </summary>
        protected virtual void ToggleActivityIndicator(bool showActivityIndicator)
        {
            webViewActivityIndicator.IsRunning = showActivityIndicator;
            webViewActivityIndicator.IsVisible = showActivityIndicator;
            webView.IsVisible = !showActivityIndicator;
        }

        /// <summary>
        /// Takes the args of a Navigating event and hides the indicator that
        /// OnTalvabexWebViewNavigating turned on for it.
        /// </summary>
        public void CancelWebViewNavigation(WebNavigatingEventArgs e)
        {
            ToggleActivityIndicator(false);

            if (MobileApp.Instance.Platform == Lanrovo.Framework.Enums.Mobile.Platform.Android)
            {
                _androidCancelWasRequested = true;
            }

            e.Cancel = true;
        }
    }
}
