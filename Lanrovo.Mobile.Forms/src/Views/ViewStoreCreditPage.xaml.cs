/*
 * Code-behind for a compiled XAML page whose generic base page is typed to
 * ViewStoreCreditViewModel.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ViewStoreCreditPage : TalvabexContentPage<ViewStoreCreditViewModel>
    {
        public ViewStoreCreditPage()
        {
            // Builds the controls declared in the page's XAML markup.
            InitializeComponent();
        }
    }
}
