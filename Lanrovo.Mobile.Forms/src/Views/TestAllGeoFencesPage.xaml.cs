using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TestAllGeoFencesPage : TalvabexContentPage<ViewModels.TestAllGeoFencesViewModel>
    {
        public TestAllGeoFencesPage()
        {
            InitializeComponent();
        }
    }
}
