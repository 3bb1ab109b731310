/*
 * Code-behind for a XAML-defined content view whose markup is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PurchaseCommonView : ContentView
    {
        public PurchaseCommonView()
        {
            // Builds the elements declared in the paired XAML; named elements exist only
            // afterwards.
            InitializeComponent();
        }
    }
}
