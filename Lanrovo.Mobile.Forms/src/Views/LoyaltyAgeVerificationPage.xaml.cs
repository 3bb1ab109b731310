/*
 * Code-behind for an age verification page, typed to its view model through a generic base page.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoyaltyAgeVerificationPage : TalvabexContentPage<LoyaltyAgeVerificationViewModel>
    {
        public LoyaltyAgeVerificationPage()
        {
            // Builds the compiled XAML layout; named elements are null until this runs.
            InitializeComponent();
        }
    }
}
