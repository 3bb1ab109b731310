/*
 * Xamarin.Forms page whose view model, once assigned, is initialized unless it already reports
 * being initialized.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MovieClubUpgradePage : TalvabexContentPage<MovieClubUpgradeViewModel>
    {
        public MovieClubUpgradePage()
        {
            InitializeComponent();
        }

        protected override async void OnViewModelSet()
        {
            base.OnViewModelSet();

            // The check keeps a view model that is already initialized, perhaps shared or
            // reassigned, from running Initialize again.
            if (!ViewModel.IsInitialized)
            {
                await ViewModel.Initialize();
            }
        }
    }
}
