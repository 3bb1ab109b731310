/*
 * Code-behind for a Xamarin.Forms page that is tied to RefundStoreCreditConfirmationViewModel
 * through its generic base, with its XAML compiled at build time.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Mobile.Forms.CustomElements;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RefundStoreCreditConfirmationPage : TalvabexContentPage<RefundStoreCreditConfirmationViewModel>
    {
		public RefundStoreCreditConfirmationPage ()
		{
			// Builds the elements declared in XAML, so it must run before any code uses them.
			InitializeComponent ();
		}
	}
}
