/*
 * Code-behind for a build-time-compiled XAML page whose generic base is typed on
 * LoyaltyExternalLinkViewModel.
 */
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoyaltyExternalLinkPage : TalvabexContentPage<ViewModels.LoyaltyExternalLinkViewModel>
    {
        public LoyaltyExternalLinkPage()
        {
            // Builds the elements declared in the XAML; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
