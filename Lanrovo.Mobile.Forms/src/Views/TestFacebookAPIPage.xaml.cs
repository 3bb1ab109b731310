/*
 * Xamarin.Forms page with compiled XAML, typed to TestFacebookAPIViewModel through its generic
 * base; it only loads its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Lanrovo.Mobile.Forms.ViewModels;

namespace Lanrovo.Mobile.Forms.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TestFacebookAPIPage : TalvabexContentPage<TestFacebookAPIViewModel>
	{
		public TestFacebookAPIPage()
		{
			// Builds the XAML-declared controls; named elements stay null until this runs.
			InitializeComponent();
		}
	}
}
