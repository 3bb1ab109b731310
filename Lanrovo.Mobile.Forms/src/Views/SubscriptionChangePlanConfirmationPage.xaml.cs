/*
 * Page that only loads its compiled XAML layout, typed to its confirmation view model through the
 * generic base page.
 */
using Lanrovo.Mobile.Forms.CustomElements;
using Lanrovo.Mobile.Forms.ViewModels;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SubscriptionChangePlanConfirmationPage : TalvabexContentPage<SubscriptionChangePlanConfirmationViewModel>
    {
        public SubscriptionChangePlanConfirmationPage()
        {
            // Builds the controls declared in the XAML; it must run before anything uses them.
            InitializeComponent();
        }
    }
}
