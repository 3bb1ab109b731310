/*
 * Code-behind for a reusable Xamarin.Forms view defined in XAML.
 */
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Views;

public partial class GoNowListItemTemplate : ContentView
{
    public GoNowListItemTemplate()
    {
        // Builds the XAML-declared children, which don't exist before this call.
        InitializeComponent();
    }
}
