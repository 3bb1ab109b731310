/*
 * Extends the Xamarin.Forms TabbedPage with an App property that reads App.Current on every
 * access.
 */
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.CustomElements
{
    public class CustomTabbedPage : TabbedPage
    {
        public App App => App.Current;

        public CustomTabbedPage() : base()
        {
        }
    }
}
