/*
 * Code-behind for a XAML page compiled at build time, deriving from TalvabexContentPage typed with
 * TestMultiTapViewModel.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TestMultiTapPage : TalvabexContentPage<TestMultiTapViewModel>
    {
        public TestMultiTapPage()
        {
            // Builds the controls declared in the XAML; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
