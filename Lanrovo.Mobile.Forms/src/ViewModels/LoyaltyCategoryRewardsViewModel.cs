/*
 * Holds the rewards shown for one loyalty category. The constructor creates an empty, thread-safe
 * Rewards collection; Initialize then sets the category, selection command, mode and title and
 * fills the collection. Initialize adds without clearing, so a second call appends.
 */
using System.Linq;
using System.Windows.Input;
using Autofac;
using Xamarin.Forms;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Lanrovo.Framework.Enums.Loyalty;
using System.Collections.ObjectModel;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class LoyaltyCategoryRewardsViewModel : TalvabexViewModel
	{
		public LoyaltyCategory Category { get; protected set; }
		public ObservableCollection<LoyaltyCustomerRewardMiniViewModel> Rewards { get; protected set; }
		public ICommand RewardSelected { get; protected set; }
		public Mode SelectedMode { get; set; }

		public LoyaltyCategoryRewardsViewModel(ILifetimeScope scope) : base(scope)
		{
			Rewards = new ObservableCollection<LoyaltyCustomerRewardMiniViewModel>();
			MakeThreadSafe(Rewards);
		}

		public void Initialize(LoyaltyCategory category, ObservableCollection<LoyaltyCustomerRewardMini> rewards, ICommand rewardsSelectedCommand, Mode mode)
		{
			Category = category;
			RewardSelected = rewardsSelectedCommand;
			SelectedMode = mode;
			Title = Category.Name;
			var first = true;
			
			// A reward is kept when any of its categories has this category's name; a category
			// named "ALL" keeps every reward, in input order.
			foreach (var reward in rewards.Where(reward => reward.Categories.Any(cat => cat.Name == Category.Name) || category.Name == "ALL"))
			{
				// Only the first kept reward gets first set to true.
				Rewards.Add(new LoyaltyCustomerRewardMiniViewModel(Scope, reward, first, mode));
				first = false;
			}
		}
    }
}
