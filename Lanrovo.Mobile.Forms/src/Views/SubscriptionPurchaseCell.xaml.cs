/*
 * Code-behind for a Xamarin.Forms list cell whose content is defined in its build-compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SubscriptionPurchaseCell : ViewCell
    {
        public SubscriptionPurchaseCell()
        {
            // Builds the XAML-defined cell content; without this call the cell has no view.
            InitializeComponent();
        }
    }
}
