using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TestEnvironmentPage : TalvabexContentPage<ViewModels.TestEnvironmentViewModel>
    {
        public TestEnvironmentPage()
        {
            InitializeComponent();
        }
    }
}
