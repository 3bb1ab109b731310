/*
 * Code-behind for a XAML content view whose constructor only loads its markup.
 */
using Lanrovo.Mobile.Forms.CustomElements;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class BuyTicketsMovieInfo : ContentView
    {
        public BuyTicketsMovieInfo()
        {
            InitializeComponent();
        }
    }
}
