/*
 * Shows a list of cities passed in through Parameters. It listens from construction until Stop
 * unregisters it, and closes itself as soon as any CityStateLocationMessage is sent.
 */
using System;
using System.Collections.Generic;
using Lanrovo.Mobile.Forms.Messages;
using Lanrovo.Mobile.Forms.Services;
using CommunityToolkit.Mvvm.Messaging;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class OmniSearchCityResultViewModel : TalvabexViewModel<OmniSearchCityResultViewModel.Parameters>
    {
        public List<LocationViewModel> Cities { get; set; }
        
        public OmniSearchCityResultViewModel(Autofac.ILifetimeScope scope) : base(scope)
        {
            Title = "Cities";
            WeakReferenceMessenger.Default.Register<CityStateLocationMessage>(this, async (r, msg) =>
            {
                await Close();
            });
        }

        public override void Prepare(Parameters parameter)
        {
            // A null parameter leaves Cities as it was, which is null unless it was set elsewhere.
            if (parameter != null)
            {
                Cities = parameter.Cities;
            }
        }

        public override void Stop()
        {
            base.Stop();
            WeakReferenceMessenger.Default.UnregisterAll(this);
        }

        public class Parameters
        {
            public Parameters()
            {
                // Defaults to an empty list so that a caller who sets nothing still passes a
                // non-null Cities.
                Cities = new List<LocationViewModel>();
            }

            public List<LocationViewModel> Cities { get; set; }
        }
    }
}
