/*
 * Code-behind for a Xamarin.Forms content view whose layout comes from XAML compiled at build
 * time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoyaltySweepstakesRulesView : ContentView
    {
        public LoyaltySweepstakesRulesView()
        {
            // Builds the XAML-defined children; named elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
