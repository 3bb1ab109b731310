/*
 * Reward redemption page whose XAML layout pairs with LoyaltyRedeemViewModel through its generic
 * base class.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Lanrovo.Mobile.Forms.ViewModels;


#nullable disable

namespace Lanrovo.Mobile.Forms.Views
{
	public partial class LoyaltyRewardRedeemPage : TalvabexContentPage<LoyaltyRedeemViewModel>
	{
		public LoyaltyRewardRedeemPage()
		{
			// Loads the controls declared in XAML; named elements stay null until this runs.
			InitializeComponent();
		}
	}
}
