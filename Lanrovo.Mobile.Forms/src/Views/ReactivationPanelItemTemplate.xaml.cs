/*
 * Code-behind for a StackLayout whose child views come from its XAML markup, compiled at build
 * time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReactivationPanelItemTemplate : StackLayout
    {
        public ReactivationPanelItemTemplate()
        {
            // Builds the children declared in XAML, so any named elements stay null until this
            // call.
            InitializeComponent();
        }
    }
}
