/*
 * Code-behind for a XAML-defined StackLayout whose markup is compiled ahead of time and loaded on
 * construction.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SubscriptionCreditInfoItemTemplate : StackLayout
    {
        public SubscriptionCreditInfoItemTemplate()
        {
            // Builds the child views declared in the XAML; without this call the layout stays
            // empty.
            InitializeComponent();
        }
    }
}
