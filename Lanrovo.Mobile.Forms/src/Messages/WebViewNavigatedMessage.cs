/*
 * Reports a web view navigation: the URL that was reached and whether the view can go back. Both
 * are set in the constructor, and a string key is provided for subscribers.
 */
namespace Lanrovo.Mobile.Forms.Messages
{
    public class WebViewNavigatedMessage
    {
        public static readonly string MESSAGE = "WebViewNavigatedMessage";
        public string UrlNavigatedTo { get; protected set; }
        public bool CanWebViewGoBack { get; protected set; }

        public WebViewNavigatedMessage(string urlNavigatedTo, bool canWebViewGoBack)
        {
            UrlNavigatedTo = urlNavigatedTo;
            CanWebViewGoBack = canWebViewGoBack;
        }
    }
}
