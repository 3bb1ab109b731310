/*
 * Code-behind for a XAML page bound to AgreementViewModel that ignores the hardware back button.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AgreementPage : TalvabexContentPage<AgreementViewModel>
    {
        public AgreementPage()
        {
            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the press handled, so back cannot leave this page.
            return true;
        }
    }
}
