/*
 * Shows reward items from a search under the title "Rewards", taking them from its Parameters
 * object in Prepare.
 */
using System.Collections.Generic;
using Autofac;

namespace Lanrovo.Mobile.Forms.ViewModels
{
	public class OmniSearchRewardResultViewModel : TalvabexViewModel<OmniSearchRewardResultViewModel.Parameters>
	{
		public List<OmniSearchRewardItemViewModel> Rewards { get; set; }

		public OmniSearchRewardResultViewModel(ILifetimeScope scope) : base(scope)
		{
			Title = "Rewards";
		}

		public override void Prepare(Parameters parameter)
		{
			if (parameter != null)
			{
				// Assigns the reference, so Rewards and the parameter share one list; a null
				// parameter skips this and leaves Rewards unchanged.
				Rewards = parameter.Rewards;
			}
		}

		public class Parameters
		{
			public List<OmniSearchRewardItemViewModel> Rewards { get; set; }

			public Parameters() : base()
			{
				Rewards = new List<OmniSearchRewardItemViewModel>();
			}
		}
	}
}
