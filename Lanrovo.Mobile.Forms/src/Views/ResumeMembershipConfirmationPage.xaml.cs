/*
 * Code-behind for a compiled XAML page typed to ResumeMembershipConfirmationViewModel through its
 * generic base; it only loads its markup.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ResumeMembershipConfirmationPage : TalvabexContentPage<ResumeMembershipConfirmationViewModel>
    {
        public ResumeMembershipConfirmationPage()
        {
            // Builds the XAML-defined controls; named elements are usable only after this call.
            InitializeComponent();
        }
    }
}
