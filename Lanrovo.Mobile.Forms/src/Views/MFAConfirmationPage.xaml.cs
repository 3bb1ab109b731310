/*
 * Code-behind for the MFA confirmation page, typed by its base to MFAConfirmationViewModel.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class MFAConfirmationPage : TalvabexContentPage<ViewModels.MFAConfirmationViewModel>
    {
        public MFAConfirmationPage()
        {
            // Builds the controls declared in the page's XAML.
            InitializeComponent();
        }
    }
}
