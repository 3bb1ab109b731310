/*
 * Drives the home page location banner, which shows the selected theater's name, Near You for a
 * GPS search, or the last searched ZIP code. RequestLocation reads the device position and
 * SearchByZipCode records a ZIP. Both store the search on MobileApp.Instance, send a messenger
 * update and raise PerformedSearch. ChangeLocation and TitleClick open the theater picker or the
 * Theaters tab and record analytics. Msg is computed only in the constructor and in
 * UpdateLocation, so callers run UpdateLocation to refresh it.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Lanrovo.Mobile.Forms.Messages;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Lanrovo.Mobile.Forms.Utilities;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using System.Diagnostics.CodeAnalysis;
using Autofac;
using Lanrovo.Mobile.Forms.Services.Teal;
using Lanrovo.Mobile.Forms.Services;
using System.Collections.Generic;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public partial class HomeLocationDisplayViewModel : TalvabexViewModel
    {
        /// <summary>
        /// Raised with null event args after a GPS or ZIP search stores a new location.
        /// </summary>
        public event EventHandler PerformedSearch;

        [ObservableProperty]
        private string _msg;

        public bool HasLocation
        {
            get { return MobileApp.Instance.HasSearchedLocation; }
        }

        public HomeLocationDisplayViewModel(ILifetimeScope scope) : base(scope)
        {
            UpdateLocation();
        }

        public void UpdateLocation()
        {
            // Msg is set only once a location has been searched. A selected theater takes priority
            // over the search mode, which then picks between Near You and the ZIP.
            if (HasLocation)
            {
                if (MobileApp.Instance.SelectedTheater != null)
                {
                    Msg = MobileApp.Instance.SelectedTheater.Name;
                }
                else
                {
                    if (MobileApp.Instance.LastSearchedMode == MobileApp.LastSearchMode.GeoLocation)
                    {
                        Msg = "Near You";
                    }
                    else
                    {
                        Msg = MobileApp.Instance.LastSearchedZipCode;
                    }
                }
            }

            // Raised in every case so bindings re-read HasLocation from the app state.
            RaisePropertyChanged(nameof(HasLocation));
        }

        [RelayCommand]
        private async Task RequestLocation()
        {
            try
            {
                var service = new LocationServices(Scope);
                var location = await service.GetDeviceLocation();
                Analytics.MeasureEvent(AnalyticsActions.HomeLocationDisplayGeoTapped);

                // Only a non-null location updates the app state and notifies listeners.
                if (location != null)
                {
                    // Coordinates are narrowed from double to float when stored.
                    MobileApp.Instance.SetGpsLocation((float)location.Latitude, (float)location.Longitude);
                    MobileApp.Instance.LastSearchedMode = MobileApp.LastSearchMode.GeoLocation;

                    WeakReferenceMessenger.Default.Send(new LocationUpdatedMessage(GetType()));
                    PerformedSearch?.Invoke(this, null);
                }
            }
            catch (Exception ex)
            {
                // Location errors are logged and not rethrown, and the finally block still raises
                // HasLocation.
                MobileApp.Instance.LogException(ex);
            }
            finally
            {
                RaisePropertyChanged(nameof(HasLocation));
            }
        }

        [RelayCommand]
        private void SearchByZipCode(string zipCode)
        {
            // Storing the ZIP and switching the mode makes UpdateLocation show the ZIP when no
            // theater is selected.
            MobileApp.Instance.LastSearchedZipCode = zipCode;
            MobileApp.Instance.LastSearchedMode = MobileApp.LastSearchMode.ZipCode;
            Analytics.MeasureEvent(AnalyticsActions.HomeLocationDisplayGeoTapped);
            RaisePropertyChanged(nameof(HasLocation));
            // Other tabs load their nearby results by the ZIP through the messenger.
            WeakReferenceMessenger.Default.Send(new ZipCodeUpdatedMessage(zipCode));
            PerformedSearch?.Invoke(this, null);
        }

        [RelayCommand]
        private async Task ChangeLocation()
        {
            await NavigateModal<TheatersViewModel>(true);
            // Analytics are recorded after the navigation call completes.
            Analytics.MeasureEvent(AnalyticsActions.HomeLocationDisplayChangeTapped);
            TrackTealiumHomeLocationChange();
        }
        
        [RelayCommand]
        private async Task TitleClick()
        {
            // With a theater chosen, the title opens the Theaters tab. Otherwise it opens the
            // picker like ChangeLocation, without the Tealium event.
            if (MobileApp.Instance.SelectedTheater != null)
            {
                SetActiveTab(Views.MainPageTab.Theaters);
                Analytics.MeasureEvent(AnalyticsActions.HomeLocationGoToTheaterTapped);
            }
            else
            {
                await NavigateModal<TheatersViewModel>(true);
                Analytics.MeasureEvent(AnalyticsActions.HomeLocationDisplayChangeTapped);
            }
        }

        private void TrackTealiumHomeLocationChange()
        {
            var dataSource = new Dictionary<string, object>();
            dataSource.SafeAdd("home_location_interaction", "change");
            // Sends a home_location_change event to Tealium with the interaction set to change.
            TealiumService.TrackEvent("home_location_change", dataSource);
        }
    }
}
