/*
 * Code-behind for a XAML-compiled content view whose constructor only builds its markup-defined
 * layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MoviesPreSaleMessageView : ContentView
    {
        public MoviesPreSaleMessageView()
        {
            // Builds the XAML-declared children, so named elements stay null before this call.
            InitializeComponent();
        }
    }
}
