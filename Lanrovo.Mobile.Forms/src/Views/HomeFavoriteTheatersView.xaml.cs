/*
 * Code-behind for a build-time-compiled XAML view whose generic base takes
 * HomeFavoriteTheatersViewModel.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomeFavoriteTheatersView : TalvabexContentView<ViewModels.HomeFavoriteTheatersViewModel>
    {
        public HomeFavoriteTheatersView()
        {
            // Creates the controls declared in the XAML markup.
            InitializeComponent();
        }
    }
}
