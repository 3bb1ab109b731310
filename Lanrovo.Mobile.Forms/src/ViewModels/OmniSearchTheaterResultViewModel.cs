/*
 * Shows theatre items from a search under the title "Theatres", taking them from its Parameters
 * object in Prepare.
 */
using System.Collections.Generic;
using Autofac;

namespace Lanrovo.Mobile.Forms.ViewModels
{
	public class OmniSearchTheaterResultViewModel : TalvabexViewModel<OmniSearchTheaterResultViewModel.Parameters>
	{
		public List<TheaterItemViewModel> Theaters { get; set; }

		public OmniSearchTheaterResultViewModel(ILifetimeScope scope) : base(scope)
		{
			Title = "Theatres";
		}

		public override void Prepare(Parameters parameter)
		{
			if (parameter != null)
			{
				Theaters = parameter.Theaters;
			}
		}

		public class Parameters
		{
			public List<TheaterItemViewModel> Theaters { get; set; }

			public Parameters() : base()
			{
				// Starts empty, so a Parameters object passed without setting Theaters still gives
				// Prepare a non-null list unless a caller assigns null.
				Theaters = new List<TheaterItemViewModel>();
			}
		}
	}
}
