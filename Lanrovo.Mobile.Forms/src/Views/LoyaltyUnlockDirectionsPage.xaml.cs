/*
 * Declares a Xamarin.Forms page whose generic base is typed with its view model.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace Lanrovo.Mobile.Forms.Views
{
	public partial class LoyaltyUnlockDirectionsPage : TalvabexContentPage<ViewModels.LoyaltyUnlockDirectionsViewModel>
	{

		public LoyaltyUnlockDirectionsPage()
		{
			// Loads the controls declared in the page's XAML.
			InitializeComponent();
		}
	}

}
