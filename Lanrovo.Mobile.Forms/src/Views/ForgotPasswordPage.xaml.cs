/*
 * Code-behind for a page typed with ForgotPasswordViewModel; its constructor just loads the XAML
 * layout.
 */
using Lanrovo.Mobile.Forms.CustomElements;
using Shiny;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Views
{
	public partial class ForgotPasswordPage : TalvabexContentPage<ViewModels.ForgotPasswordViewModel>
	{
		public ForgotPasswordPage()
		{
			// Builds the controls declared in the page's XAML, so it must run before any named
			// element is touched.
			InitializeComponent();
		}
	}
}
