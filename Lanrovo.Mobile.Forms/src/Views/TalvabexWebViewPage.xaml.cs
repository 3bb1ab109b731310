/*
 * Hosts a web view control inside a page bound to TalvabexWebViewModel, re-raising each finished
 * navigation as OnTalvabexWebViewViewNavigated and routing back presses through web history before
 * leaving the page. The constructor subscribes the control's navigation handlers and, when
 * enabled, installs the custom back action; Stop removes both. Retry reloads the view model's URL,
 * and a new binding context pushes its tracking setting onto the web view.
 */
using System;
using Lanrovo.Mobile.Forms.CustomElements;
using Lanrovo.Mobile.Forms.Effects;
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TalvabexWebViewPage : TalvabexContentPage<TalvabexWebViewModel>
    {
        public event EventHandler<TalvabexWebNavigatedEventArgs> OnTalvabexWebViewViewNavigated;

        public TalvabexWebViewPage()
        {
            InitializeComponent();

            (webViewControl.WebView.On<Android>()).SetMixedContentMode(MixedContentHandling.CompatibilityMode); //android only
            // These subscriptions stay live until Stop removes them, so Stop must run before the
            // page is dropped.
            webViewControl.OnWebViewControlNavigating += OnWebViewNavigating;
            webViewControl.OnWebViewControlNavigated += OnWebViewNavigated;

            // EnableBackButtonOverride is read once here; changing it later does not install or
            // remove the action.
            if (EnableBackButtonOverride)
            {
                CustomBackButtonAction = OnCustomBackButtonTapped;
            }
        }

        public override void Stop()
        {
            base.Stop();
            webViewControl.OnWebViewControlNavigating -= OnWebViewNavigating;
            webViewControl.OnWebViewControlNavigated -= OnWebViewNavigated;
            CustomBackButtonAction = null;
        }

        protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            if (propertyName == nameof(BackgroundColor))
            {
                // Clearing first keeps exactly one shadow effect however often the background
                // color changes.
                TryAgainStack.Effects.Clear();
                TryAgainStack.Effects.Add(new ViewShadowEffect());
            }
            else if (propertyName == nameof(BindingContext))
            {
                // A new binding context brings a new view model, so its tracking setting is copied
                // again.
                SetTrackingPermission();
            }
        }

        protected virtual void OnWebViewNavigating(object sender, WebNavigatingEventArgs e)
        {

        }

        protected virtual void OnWebViewNavigated(object sender, WebNavigatedEventArgs e)
        {
            // The args pass the subscriber the back state, the current theme and a handler it can
            // attach to an iOS left back button.
            OnTalvabexWebViewViewNavigated?.Invoke(sender, new TalvabexWebNavigatedEventArgs(webViewControl.WebView.CanGoBack, App.Current.SelectedTheme, OnIOSLeftBackButtonTapped));
        }

        protected virtual void OnIOSLeftBackButtonTapped(object sender, EventArgs e)
        {
            OnCustomBackButtonTapped();
        }

        protected override bool OnBackButtonPressed()
        {
            OnCustomBackButtonTapped();
            // Returning true stops the platform's default back handling, so this page decides
            // every back step.
            return true;
        }

        protected virtual void RetryTapped(object sender, EventArgs e)
        {
            // Clearing the source first makes the next assignment a change even when the URL
            // matches the one already loaded.
            WebViewControl.WebView.Source = null;
            WebViewControl.WebView.Source = new UrlWebViewSource { Url = ViewModel.WebViewUrl };
            ViewModel.PageLoadErrored = false;
        }

        private async void OnCustomBackButtonTapped()
        {
            // Web history goes first; only when nothing is left does the page dismiss the modal it
            // opened, or close itself when other pages lie under it.
            if (!WebViewGoBack())
            {
                if (ViewModel.InModalNavigation && App.Current.NavigationService.IsRoot)
                {
                    await ViewModel.DismissModal();
                }
                else
                {
                    await ViewModel.Close();
                }
            }
        }

        private void SetTrackingPermission()
        {
            // Returns early when the control, its web view or the view model is not yet available.
            if (WebViewControl == null || webViewControl.WebView == null || ViewModel == null)
            {
                return;
            }

            webViewControl.WebView.IsTrackingAllowed = ViewModel.IsTrackingAllowed;
        }

        public bool WebViewGoBack()
        {
            // True means one history step was consumed; false tells OnCustomBackButtonTapped to
            // leave the page instead.
            if (webViewControl.WebView.CanGoBack)
            {
                webViewControl.WebView.GoBack();
                return true;
            }

            return false;
        }

        public bool CanGoBack => webViewControl.WebView.CanGoBack;

        public WebViewControlView WebViewControl => webViewControl;
    }
}
