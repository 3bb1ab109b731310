/*
 * Code-behind for a XAML page, compiled at build time and typed to TestingViewModel through its
 * base class.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TestingPage : TalvabexContentPage<ViewModels.TestingViewModel>
    {
        public TestingPage()
        {
            // Builds the controls declared in XAML; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
