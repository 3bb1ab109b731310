/*
 * Xamarin.Forms content view whose layout comes entirely from its XAML markup.
 */
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class BuyTicketsVRInfo : ContentView
    {
        public BuyTicketsVRInfo()
        {
            // Builds the XAML children; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
