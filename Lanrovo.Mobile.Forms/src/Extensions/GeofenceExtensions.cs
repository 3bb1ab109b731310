/*
 * Wraps Shiny's IGeofenceManager. SmartStartMonitoring starts monitoring a region unconditionally
 * on iOS, and on other platforms only when the theater event reports that it is within range.
 * GetMonitoredGeofenceRegions always hands back a list, empty when the manager returns null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Lanrovo.Framework.Enums.Mobile;
using Lanrovo.Mobile.Forms;
using Lanrovo.Mobile.Forms.Models.Geofencing;
using Shiny.Locations;

namespace Lanrovo.Mobile.Forms.Extensions
{
    public static class GeofenceExtensions
    {
        
        public static async Task SmartStartMonitoring(this IGeofenceManager geofenceManager, GeofenceRegion region, TheaterGeofenceEvent theaterGeofenceEvent)
        {
            // The platform check comes first, so on iOS a null theaterGeofenceEvent makes no
            // difference.
            if(MobileApp.Instance.Platform == Platform.ios)
            {
                await geofenceManager.StartMonitoring(region);
                return;
            }
            
            if(theaterGeofenceEvent is null)
            {
                // On other platforms a missing event means no monitoring is started.
                return;
            }
            
            if(theaterGeofenceEvent.IsMonitoringWithInRange())
            {
                await geofenceManager.StartMonitoring(region);
            }
        }
        
        public static async Task<List<GeofenceRegion>> GetMonitoredGeofenceRegions(this IGeofenceManager geofenceManager)
        {
            var monitorRegions = await geofenceManager.GetMonitorRegions();

            // A null result from the manager becomes an empty list so callers can enumerate it
            // without a null check.
            return monitorRegions is null ? new List<GeofenceRegion>() : monitorRegions.ToList();
        }
    }
}
