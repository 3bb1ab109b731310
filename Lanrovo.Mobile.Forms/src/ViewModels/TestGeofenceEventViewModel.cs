/*
 * Lets the user create or edit a theater geofence event, store it in the "GEOFENCE_EVENTS"
 * collection with an expiry, and register or remove a matching Shiny geofence region. Prepare
 * picks the mode: Add builds a new event filled from the logged-in account and the selected
 * theater, while Edit takes the passed event and checks whether a region with its identifier is
 * already monitored. Save and delete both stop any region for that identifier first, and save
 * starts a fresh region when monitoring is enabled. Both end by broadcasting
 * GeofenceUpdatedMessage with the identifier and closing the page.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using Lanrovo.Mobile.Forms.Messages;
using Lanrovo.Mobile.Forms.Models.Geofencing;
using Lanrovo.Mobile.Forms.Services;
using CommunityToolkit.Mvvm.Messaging;
using Shiny;
using Shiny.Locations;

namespace Lanrovo.Mobile.Forms.ViewModels
{
  public class TestGeofenceEventViewModel : TalvabexViewModel<TestGeofenceEventViewModel.Parameters>
  {
    private IDataService _dataService;
    private IGeofenceManager _geofenceManager;

    public enum PageMode
    {
      Add = 0,
      Edit
    }

    public class Parameters
    {
      public PageMode Mode { get; set; }

      /// <summary>
      /// Read only in Edit mode; Add ignores it and builds a new event.
      /// </summary>
      public TheaterGeofenceEvent GeofenceEvent;
    }

    public PageMode Mode { get; set; }

    public TheaterGeofenceEvent GeofenceEvent { get; set; }

    /// <summary>
    /// Holds the toggle's state; the geofence manager is only changed when save runs.
    /// </summary>
    public bool EnableMonitoring { get; set; } = false;


    public TestGeofenceEventViewModel(ILifetimeScope scope,
        IDataService dataService)
        : base(scope)
    {
      _dataService = dataService;
      // The geofence manager comes from Shiny's container, not from the constructor parameters.
      _geofenceManager = ShinyHost.Resolve<IGeofenceManager>();
      ToggleMonitoringCommand = SetupCommand<bool>(ToggleMonitoringHandler, false);
      SaveCommand = SetupAsyncCommand(SaveHandler);
      DeleteCommand = SetupAsyncCommand(DeleteHandler);
    }

    public async override void Prepare(Parameters parameters)
    {
      Mode = parameters.Mode;

      if (parameters.Mode == PageMode.Add)
      {
        GeofenceEvent = new TheaterGeofenceEvent();
        SetDefaults();
      }
      else if (parameters.Mode == PageMode.Edit)
      {
        GeofenceEvent = parameters.GeofenceEvent;

        // Monitoring counts as on when any currently monitored region has the same identifier as
        // the event.
        var regions = await _geofenceManager.GetMonitorRegions();
        EnableMonitoring = (regions.Any(region => region.Identifier == GeofenceEvent.Identifier));
      }
    }

    private void SetDefaults()
    {
      if (Account.Instance.IsLoggedIn)
        GeofenceEvent.EmailAddress = Account.Instance.Customer.Email;

      if (MobileApp.Instance.SelectedTheater != null)
      {
        GeofenceEvent.TheaterId = MobileApp.Instance.SelectedTheater.Id;
        GeofenceEvent.Latitude = MobileApp.Instance.SelectedTheater.Latitude;
        GeofenceEvent.Longitude = MobileApp.Instance.SelectedTheater.Longitude;
      }

      // Example: at 19:00 the movie starts at 20:00 and concessions are ready at 19:50.
      GeofenceEvent.MovieStartDateTime = DateTime.Now.AddHours(1);
      GeofenceEvent.ConcessionReadyDateTime = GeofenceEvent.MovieStartDateTime.AddMinutes(-10);
      GeofenceEvent.GeoFenceRadiusMeters = 200;
      GeofenceEvent.GeofenceShowtimeWindowMinutes = 60;
    }

    // ToggleMonitoringCommand - when monitoring is toggled
    public ICommand ToggleMonitoringCommand { get; protected set; }

    private void ToggleMonitoringHandler(bool enable)
    {
      EnableMonitoring = enable;
    }

    // SaveCommand - when save button is tapped
    public ICommand SaveCommand { get; protected set; }

    private async Task SaveHandler()
    {
      // Expiry runs from now to movie start plus the app-wide showtime window; for example, a
      // start 60 minutes away with a 60-minute window gives 120 minutes.
      var expiry = GeofenceEvent.MovieStartDateTime.AddMinutes(MobileApp.Instance.Settings.GeofenceShowtimeWindowMinutes).Subtract(DateTime.Now);

      _dataService?.SaveToCollection<TheaterGeofenceEvent>("GEOFENCE_EVENTS", GeofenceEvent, expiry);
      // Stopping first clears any older region for this identifier, so a changed center or radius
      // replaces it, and a disabled toggle leaves nothing monitored.
      await _geofenceManager.StopMonitoring(GeofenceEvent.Identifier);

      if (EnableMonitoring)
      {
        var center = new Position((double)GeofenceEvent.Latitude, (double)GeofenceEvent.Longitude);
        var radius = Distance.FromMeters((double)GeofenceEvent.GeoFenceRadiusMeters);
        var region = new GeofenceRegion(GeofenceEvent.Identifier, center, radius);
        // The region reports both entry and exit and stays registered after it fires.
        region.NotifyOnEntry = region.NotifyOnExit = true;
        region.SingleUse = false;

        await _geofenceManager.StartMonitoring(region);
      }

      // Listeners learn which identifier changed so they can reload after the page closes.
      WeakReferenceMessenger.Default.Send(new GeofenceUpdatedMessage(GeofenceEvent.Identifier));
      await Close();
    }

    // DeleteCommand - when delete button is tapped
    public ICommand DeleteCommand { get; protected set; }

    public async Task DeleteHandler()
    {
      var expiry = GeofenceEvent.MovieStartDateTime.AddMinutes(MobileApp.Instance.Settings.GeofenceShowtimeWindowMinutes).Subtract(DateTime.Now);

      // Removes every stored event with a matching identifier, passing the same expiry value that
      // save uses.
      _dataService.RemoveFromCollection<TheaterGeofenceEvent>("GEOFENCE_EVENTS", geoEvent => string.Equals(geoEvent.Identifier, GeofenceEvent.Identifier), expiry);
      await _geofenceManager.StopMonitoring(GeofenceEvent.Identifier);

      WeakReferenceMessenger.Default.Send(new GeofenceUpdatedMessage(GeofenceEvent.Identifier));
      await Close();
    }
  }
}
