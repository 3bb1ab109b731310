/*
 * Code-behind for a Xamarin.Forms content view; its constructor just loads the XAML layout.
 */
using Lanrovo.Mobile.Forms.CustomElements;
using Lanrovo.Mobile.Forms.Converters;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class BuyTicketsSelectionContent : ContentView
    {
        public BuyTicketsSelectionContent()
        {
            // Builds the child elements declared in the paired XAML; skipping it leaves the view
            // empty.
            InitializeComponent();
        }

    }
}
