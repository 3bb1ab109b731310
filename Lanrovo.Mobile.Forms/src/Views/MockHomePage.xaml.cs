/*
 * Code-behind for a compiled XAML page whose generic base takes MockHomeViewModel as its type
 * argument.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MockHomePage : TalvabexContentPage<MockHomeViewModel>
    {
        public MockHomePage()
        {
            // Builds the controls declared in this page's XAML markup.
            InitializeComponent();
        }
    }
}
