using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TestAgreementsPage : TalvabexContentPage<ViewModels.TestAgreementsViewModel>
    {
        public TestAgreementsPage()
        {
            InitializeComponent();
        }
    }
}
