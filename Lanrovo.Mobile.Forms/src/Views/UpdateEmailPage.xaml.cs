/*
 * Defines the email-update page's code-behind, typed to UpdateEmailViewModel through its generic
 * base, with XAML compiled at build time.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UpdateEmailPage : TalvabexEntryPage<UpdateEmailViewModel>
    {
        public UpdateEmailPage()
        {
            // Builds the XAML layout; any x:Name fields on the page remain null until this call
            // runs.
            InitializeComponent();
        }
    }
}
