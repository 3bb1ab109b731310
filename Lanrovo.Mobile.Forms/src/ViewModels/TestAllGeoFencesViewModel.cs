/*
 * Backs a test screen that lists the geofence events cached by the data service next to the
 * regions Shiny is monitoring now. Initialize loads both lists once. A GeofenceUpdatedMessage from
 * the messenger triggers a full reload, and Stop unregisters from the messenger. The commands
 * either stop all monitoring and reload, or open modal pages that add or edit an event or edit a
 * region, each passing a Parameters object. New lists reach the view through
 * RaiseAllPropertiesChanged, because the list properties raise no change events of their own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Autofac;
using CommunityToolkit.Mvvm.Messaging;
using Shiny;
using Lanrovo.Mobile.Forms.Models;
using System.Threading.Tasks;
using Lanrovo.Mobile.Forms.Services;
using Shiny.Locations;
using Lanrovo.Mobile.Forms.Models.Geofencing;
using Lanrovo.Mobile.Forms.Messages;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class TestAllGeoFencesViewModel : TalvabexViewModel
    {
        /// <summary>
        /// Resolved from ShinyHost rather than injected through the Autofac constructor, unlike
        /// _dataService.
        /// </summary>
        IGeofenceManager _geofenceManager;
        IDataService _dataService;

        /// <summary>
        /// Each load replaces this list rather than changing it in place; it is empty when the
        /// cache holds nothing under the key.
        /// </summary>
        public List<TheaterGeofenceEvent> CachedGeofenceEvents { get; protected set; }
        public List<GeofenceRegion> MonitoredGeofenceRegions { get; protected set; }

        public TestAllGeoFencesViewModel(ILifetimeScope scope, IDataService dataService) : base(scope)
        {
            StopAllGeofencesCommand = SetupAsyncCommand(StopAllGeofencesHandler);
            AddGeofenceEventCommand = SetupAsyncCommand(AddGeofenceEventHandler);
            EditGeofenceEventCommand = SetupAsyncCommand<TheaterGeofenceEvent>(EditGeofenceEventHandler);
            EditGeofenceRegionCommand = SetupAsyncCommand<GeofenceRegion>(EditGeofenceRegionHandler);

            _dataService = dataService;
            _geofenceManager = ShinyHost.Resolve<IGeofenceManager>();

            Title = "Current Geofences";

            // The messenger holds only a weak reference to this instance, so Stop must unregister
            // it to end reloads while the view model is still alive.
            WeakReferenceMessenger.Default.Register<GeofenceUpdatedMessage>(this, OnGeofenceUpdated);
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            IsBusy = true;
            await LoadData();
            IsBusy = false;
        }

        private async Task LoadData()
        {
            // load cached stuff from the data service
            CachedGeofenceEvents = _dataService?.GetCache<List<TheaterGeofenceEvent>>("GEOFENCE_EVENTS") ?? new List<TheaterGeofenceEvent>();

            // get list of currently monitored geofence regions from shiny
            var monitoredRegionList = await _geofenceManager.GetMonitorRegions();
            // A null result from GetMonitorRegions becomes an empty list, so bindings never see
            // null after a load.
            var monitoredRegions = monitoredRegionList?.ToList();
            if (monitoredRegions == null) monitoredRegions = new List<GeofenceRegion>();

            MonitoredGeofenceRegions = monitoredRegions;
            // The two list properties are auto-properties with no change notification, so this
            // single broadcast is what refreshes the bound lists.
            RaiseAllPropertiesChanged();
        }

        private async Task ReloadData()
        {
            CachedGeofenceEvents = null;
            MonitoredGeofenceRegions = null;

            await LoadData();
        }

        public override void Stop()
        {
            base.Stop();

            WeakReferenceMessenger.Default.UnregisterAll(this);
        }


        #region Commands

        public ICommand StopAllGeofencesCommand { get; protected set; }
        private async Task StopAllGeofencesHandler()
        {
            IsBusy = true;

            // Resolves the manager from ShinyHost again instead of using the _geofenceManager
            // field.
            var geofenceManager = ShinyHost.Resolve<IGeofenceManager>();
            await geofenceManager.StopAllMonitoring();

            // The monitored regions are read again only after this one-second pause following
            // StopAllMonitoring.
            await Task.Delay(1000);

            await LoadData();

            IsBusy = false;
        }

        public ICommand AddGeofenceEventCommand { get; protected set; }
        private async Task AddGeofenceEventHandler()
        {
            // Add mode sets no GeofenceEvent on the parameters.
            TestGeofenceEventViewModel.Parameters p = new TestGeofenceEventViewModel.Parameters()
            {
                Mode = TestGeofenceEventViewModel.PageMode.Add,
            };

            await NavigateModal<TestGeofenceEventViewModel, TestGeofenceEventViewModel.Parameters>(p);
        }

        public ICommand EditGeofenceEventCommand { get; protected set; }
        private async Task EditGeofenceEventHandler(TheaterGeofenceEvent geofenceEvent)
        {
            // Edit mode gives the modal the event object bound to the tapped item.
            TestGeofenceEventViewModel.Parameters p = new TestGeofenceEventViewModel.Parameters()
            {
                Mode = TestGeofenceEventViewModel.PageMode.Edit,
                GeofenceEvent = geofenceEvent,
            };

            await NavigateModal<TestGeofenceEventViewModel, TestGeofenceEventViewModel.Parameters>(p);
        }

        public ICommand EditGeofenceRegionCommand { get; protected set; }
        private async Task EditGeofenceRegionHandler(Shiny.Locations.GeofenceRegion geofenceRegion)
        {
            TestGeofenceRegionViewModel.Parameters p = new TestGeofenceRegionViewModel.Parameters()
            {
                GeofenceRegion = geofenceRegion,
            };

            await NavigateModal<TestGeofenceRegionViewModel, TestGeofenceRegionViewModel.Parameters>(p);
        }

        #endregion

        #region Message Handling

        /// <summary>
        /// Async void fits the messenger's void callback signature, so the sender does not wait for
        /// the reload to finish.
        /// </summary>
        private async void OnGeofenceUpdated(object r, GeofenceUpdatedMessage message)
        {
            await ReloadData();
        }
        #endregion
    }
}
