// Stand-in for Shiny.Locations' geofencing (not served here): monitored regions kept in memory and
// printed when they start or stop; the host crosses a region's edge as the phone's location service would.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;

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

    public static class GeofenceServiceExtensions
    {
        // The app's delegate, told of each region crossed.
        public static void UseGeofencing<TDelegate>(this IServiceCollection services) where TDelegate : class, IGeofenceDelegate =>
            services.AddSingleton<IGeofenceDelegate, TDelegate>();
    }

    public class InMemoryGeofenceManager : IGeofenceManager
    {
        readonly Dictionary<string, GeofenceRegion> regions = new Dictionary<string, GeofenceRegion>();
        readonly IServiceProvider services;

        public InMemoryGeofenceManager(IServiceProvider services) => this.services = services;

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
            Console.WriteLine($"[Geofence] Monitoring {region.Identifier} ({region.Center}, {region.Radius})");
            return Task.CompletedTask;
        }

        public Task StopMonitoring(string identifier)
        {
            lock (regions)
                if (regions.Remove(identifier))
                    Console.WriteLine($"[Geofence] Stopped monitoring {identifier}");
            return Task.CompletedTask;
        }

        // As the phone does when it crosses a monitored region's edge: the app's delegate is told.
        // False when no region with that identifier is monitored.
        public bool Cross(string identifier, GeofenceState state)
        {
            GeofenceRegion region;
            lock (regions)
                if (!regions.TryGetValue(identifier, out region))
                    return false;
            _ = services.GetService<IGeofenceDelegate>()?.OnStatusChanged(state, region);
            return true;
        }
    }
}
