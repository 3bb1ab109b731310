/*
 * Code-behind for a XAML page whose generic base is typed to DelayBillingViewModel; its XAML is
 * compiled at build time.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DelayBillingPage : TalvabexContentPage<DelayBillingViewModel>
    {
        public DelayBillingPage()
        {
            // Builds the controls declared in the page's XAML; without this call the page shows
            // nothing.
            InitializeComponent();
        }
    }
}
