/*
 * Page for account-deletion verification, typed to its view model through the generic base page;
 * its code only loads the compiled XAML.
 */
namespace Lanrovo.Mobile.Forms.Views
{
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class AccountDeleteVerificationView : global::Lanrovo.Mobile.Forms.Views.TalvabexContentPage<global::Lanrovo.Mobile.Forms.ViewModels.AccountDeleteVerificationViewModel>
    {
        public AccountDeleteVerificationView()
        {
            // Builds the markup's elements, so named elements stay null until it runs.
            InitializeComponent();
        }
    }
}
