/*
 * Page code-behind typed to MFAEnrollmentViewModel through its generic base; the constructor only
 * loads the XAML.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
public partial class MFAEnrollmentPage : Lanrovo.Mobile.Forms.Views.TalvabexContentPage<Lanrovo.Mobile.Forms.ViewModels.MFAEnrollmentViewModel>
{
	public MFAEnrollmentPage()
	{
		// Builds the controls declared in this page's XAML, so they exist before use.
		this.InitializeComponent();
	}
}
}
