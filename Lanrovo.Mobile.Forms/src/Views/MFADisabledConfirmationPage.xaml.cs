/*
 * Code-behind for a compiled XAML page whose generic base class is typed with
 * MFADisabledConfirmationViewModel.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MFADisabledConfirmationPage : TalvabexContentPage<ViewModels.MFADisabledConfirmationViewModel>
    {
        public MFADisabledConfirmationPage()
        {
            // Builds the elements declared in XAML, so they exist only after this call.
            InitializeComponent();
        }
    }
}
