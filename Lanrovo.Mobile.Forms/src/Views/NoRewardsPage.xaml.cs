/*
 * Code-behind for a page bound to NoRewardsViewModel through its generic base; the constructor
 * only loads the compiled XAML.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class NoRewardsPage : TalvabexContentPage<NoRewardsViewModel>
	{
		public NoRewardsPage()
		{
			InitializeComponent();
		}
	}
}
