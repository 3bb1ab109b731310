using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.CustomElements
{
    /// <summary>
    /// The app's web view. IsTrackingAllowed tells the platform renderer whether third-party
    /// cookies and tracking may be kept (it follows the user's tracking consent).
    /// </summary>
    public class TalvabexWebView : WebView
    {
        public static readonly BindableProperty IsTrackingAllowedProperty =
            BindableProperty.Create(nameof(IsTrackingAllowed), typeof(bool), typeof(TalvabexWebView), false);

        public bool IsTrackingAllowed
        {
            get => (bool)GetValue(IsTrackingAllowedProperty);
            set => SetValue(IsTrackingAllowedProperty, value);
        }

        /// <summary>
        /// Scrolls the loaded page back to its top. Eval is fire-and-forget, so this is harmless
        /// before a page has loaded.
        /// </summary>
        public void ScrollToTop()
        {
            Eval("window.scrollTo(0, 0);");
        }
    }
}
