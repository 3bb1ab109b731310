/*
 * Declares a WebView subclass that adds no members of its own.
 */
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.CustomElements
{
    public class TransparentWebView : WebView { }
}
