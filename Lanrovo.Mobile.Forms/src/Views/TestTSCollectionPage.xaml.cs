/*
 * Defines a XAML-compiled page typed to TestTSCollectionViewModel through the generic base page,
 * building its markup at construction.
 */
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TestTSCollectionPage : TalvabexContentPage<TestTSCollectionViewModel>
    {
        public TestTSCollectionPage()
        {
            // Loads the compiled XAML, so named elements stay unset until this call.
            InitializeComponent();
        }
    }
}
