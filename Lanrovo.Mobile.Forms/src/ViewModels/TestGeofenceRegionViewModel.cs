/*
 * Shows a single Shiny geofence region and lets the user turn its monitoring on or off. Prepare
 * keeps the passed region, checks asynchronously whether a region with the same identifier is
 * already monitored, and raises a property change so the bound toggle shows the result. Save
 * starts or stops monitoring to match the toggle, broadcasts GeofenceUpdatedMessage with the
 * region's identifier, then closes the page.
 */
using Autofac;
using Lanrovo.Mobile.Forms.Messages;
using Lanrovo.Mobile.Forms.Services;
using CommunityToolkit.Mvvm.Messaging;
using Shiny;
using Shiny.Locations;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Lanrovo.Mobile.Forms.ViewModels
{
  public class TestGeofenceRegionViewModel : TalvabexViewModel<TestGeofenceRegionViewModel.Parameters>
  {
    private IDataService _dataService;
    private IGeofenceManager _geofenceManager;

    public class Parameters
    {
      public GeofenceRegion GeofenceRegion;
    }

    public GeofenceRegion GeofenceRegion { get; set; }

    public bool EnableMonitoring { get; set; } = false;


    public TestGeofenceRegionViewModel(ILifetimeScope scope,
        IDataService dataService)
        : base(scope)
    {
      _dataService = dataService;
      _geofenceManager = ShinyHost.Resolve<IGeofenceManager>();
      ToggleMonitoringCommand = SetupCommand<bool>(ToggleMonitoringHandler, false);
      SaveCommand = SetupAsyncCommand(SaveHandler);
    }

    public async override void Prepare(Parameters parameters)
    {
      GeofenceRegion = parameters.GeofenceRegion;

      var regions = await _geofenceManager.GetMonitorRegions();
      // The match is by identifier only, so a monitored region with a different center or radius
      // still counts as on.
      EnableMonitoring = (regions.Any(region => region.Identifier == GeofenceRegion.Identifier ));
      // Set after the page has bound, so the toggle is told.
      RaisePropertyChanged(nameof(EnableMonitoring));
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
      // Starting registers the passed region object as it is, and stopping needs only its
      // identifier.
      if (EnableMonitoring)
        await _geofenceManager.StartMonitoring(GeofenceRegion);
      else
        await _geofenceManager.StopMonitoring(GeofenceRegion.Identifier);

      // Listeners learn which region changed so they can reload after the page closes.
      WeakReferenceMessenger.Default.Send(new GeofenceUpdatedMessage(GeofenceRegion.Identifier));
      await Close();
    }
  }
}
