/*
 * A list cell whose layout is declared entirely in its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MoviesPreSaleMessageViewCell : ViewCell
    {
        public MoviesPreSaleMessageViewCell()
        {
            // Loads the XAML layout; elements named there are null before this call.
            InitializeComponent();
        }
    }
}
