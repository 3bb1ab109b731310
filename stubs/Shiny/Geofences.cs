// Stand-in for Shiny.Locations' geofencing (not served here): monitored regions kept in memory.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Shiny.Locations
{
    public enum GeofenceState
    {
        Unknown,
        Entered,
        Exited
    }

    public class GeofenceRegion
    {
        public GeofenceRegion(string identifier, Position center, Distance radius)
        {
            Identifier = identifier;
            Center = center;
            Radius = radius;
        }

        public string Identifier { get; }

        public Position Center { get; }

        public Distance Radius { get; }

        public bool NotifyOnEntry { get; set; } = true;

        public bool NotifyOnExit { get; set; } = true;

        public bool SingleUse { get; set; }
    }

    public interface IGeofenceDelegate
    {
        Task OnStatusChanged(GeofenceState newStatus, GeofenceRegion region);
    }

    public interface IGeofenceManager
    {
        Task<AccessState> RequestAccess();

        Task<IEnumerable<GeofenceRegion>> GetMonitorRegions();

        Task StartMonitoring(GeofenceRegion region);

        Task StopMonitoring(string identifier);
    }

    public static class GeofenceManagerExtensions
    {
        public static async Task StopAllMonitoring(this IGeofenceManager manager)
        {
            foreach (var region in (await manager.GetMonitorRegions()).ToList())
                await manager.StopMonitoring(region.Identifier);
        }
    }

    public class InMemoryGeofenceManager : IGeofenceManager
    {
        readonly Dictionary<string, GeofenceRegion> regions = new Dictionary<string, GeofenceRegion>();

        public Task<AccessState> RequestAccess() => Task.FromResult(AccessState.Available);

        public Task<IEnumerable<GeofenceRegion>> GetMonitorRegions()
        {
            lock (regions)
                return Task.FromResult<IEnumerable<GeofenceRegion>>(regions.Values.ToList());
        }

        // Starting a region with a known identifier replaces it.
        public Task StartMonitoring(GeofenceRegion region)
        {
            lock (regions)
                regions[region.Identifier] = region;
            return Task.CompletedTask;
        }

        public Task StopMonitoring(string identifier)
        {
            lock (regions)
                regions.Remove(identifier);
            return Task.CompletedTask;
        }
    }
}
