/*
 * Code-behind for a XAML-compiled page whose base type is parameterized with
 * SavedPaymentsViewModel.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SavedPaymentsPage : TalvabexContentPage<SavedPaymentsViewModel>
    {
        public SavedPaymentsPage()
        {
            // Builds the controls declared in XAML; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
