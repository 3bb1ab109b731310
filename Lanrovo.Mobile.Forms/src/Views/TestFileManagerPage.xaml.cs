using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TestFileManagerPage : TalvabexContentPage<ViewModels.TestFileManagerViewModel>
    {
        public TestFileManagerPage()
        {
            InitializeComponent();
        }
    }
}
