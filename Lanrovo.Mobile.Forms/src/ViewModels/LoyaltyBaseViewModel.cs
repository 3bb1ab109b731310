/*
 * Base view model for loyalty screens, supplying two commands. History navigates only for a
 * signed-in account and otherwise shows an alert. Rewards clears navigation to the root, then
 * opens the rewards page in normal mode.
 */
using System;
using Autofac;
using System.Threading.Tasks;
using System.Windows.Input;
using Lanrovo.Framework.Enums.Loyalty;

namespace Lanrovo.Mobile.Forms.ViewModels
{
	public class LoyaltyBaseViewModel : TalvabexViewModel
	{
		public LoyaltyBaseViewModel(ILifetimeScope scope) : base(scope)
		{
			ShowHistory = SetupCommand(ShowHistoryHandler, false);
			ShowYourRewards = SetupAsyncCommand(ShowYourRewardsHandler);
		}

		#region Show History

		public ICommand ShowHistory { get; protected set; }

		private void ShowHistoryHandler()
		{
			if (Account.Instance.IsLoggedIn)
			{
				Navigate<LoyaltyHistoryViewModel>(true);
			}
			else
			{
				ShowAlert("Signed Out", "Please sign in to view history.", "OK");
			}
		}
		
		#endregion
		
		
		#region Show Your Rewards

		public ICommand ShowYourRewards { get; protected set; }

		private async Task ShowYourRewardsHandler()
		{
			// Awaited first so the rewards page is pushed only after the clear to root has
			// finished.
			await ClearToRoot();
			await Navigate<LoyaltyRewardsViewModel, LoyaltyRewardsViewModel.Parameters>(new LoyaltyRewardsViewModel.Parameters { Mode = Mode.Normal }, true);
		}
		
		#endregion
	}
}
