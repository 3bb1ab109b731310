/*
 * Runs a background loop that, while enabled, refreshes settings, cleans the service client cache
 * and deletes expired notifications, then waits a settings-driven delay. Setting Enabled to true
 * clears the initialized flag and calls DoItAsync, which starts a new loop only when none exists
 * or the last one has finished. The static fields are shared by the setter and the running loop.
 * Geofence helpers stop monitoring regions that have no matching cached event or are out of range,
 * then prune expired events from the cache.
 */
using Lanrovo.Mobile.Forms.Models.Geofencing;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Lanrovo.Mobile.Forms.Services;
using Shiny;
using Shiny.Locations;
using Lanrovo.Mobile.Forms.Extensions;

namespace Lanrovo.Mobile.Forms
{
    public class Housekeeping
    {
        private static Task _housekeepingTask;
        private static bool _enabled = false;
        private static bool _isInitialized = false;

        public static int HousekeepingDelaySeconds { get; protected set; }

        public static bool Enabled
        {
            get => _enabled;
            set => SetEnabled(value);
        }

        protected static void SetEnabled(bool enabled)
        {
            _enabled = enabled;
            // Clearing this makes the next pass skip the settings refresh; a loop that is already
            // running sees the change too.
            _isInitialized = false;
            if (_enabled)
                DoItAsync();
        }

        protected static async Task DoIt()
        {
            // Checked only at the top, so disabling during the delay lets the current wait finish
            // before the loop exits.
            while (_enabled)
            {
                if (_isInitialized)
                {
                    try
                    {
                        await MobileApp.Instance.RefreshSettings();
                    }
                    catch (Exception ex)
                    {
                        MobileApp.Instance.LogException(ex);
                    }
                }

                // Read on every pass so changed settings take effect; for example, 300 seconds
                // gives Task.Delay(300000).
                HousekeepingDelaySeconds = MobileApp.Instance.Settings.HousekeepingDelaySeconds;

                // Rechecked so work is skipped if Enabled became false during the refresh.
                if (_enabled)
                    ServiceClientCache.Instance.Cleanup(false);

                if (_enabled)
                    NotificationsMgr.Instance.DeleteExpiredNotifications();
                
                MobileApp.Instance.TraceDebug("Housekeeping", $"Housekeeping complete; delaying for {HousekeepingDelaySeconds} seconds");

                await Task.Delay(HousekeepingDelaySeconds * 1000);

                // Set only after the first delay, so the first pass uses the settings already
                // loaded.
                _isInitialized = true;
            }
        }

        protected static Task DoItAsync()
        {
            // Reuses a running task, so repeated enabling does not start a second loop.
            if (_housekeepingTask == null)
            {
                _housekeepingTask = Task.Run(()=> { return DoIt(); });
            }
            else if (_housekeepingTask.IsFaulted || _housekeepingTask.IsCanceled || _housekeepingTask.IsCompleted)
            {
                _housekeepingTask = Task.Run(() => { return DoIt(); });
            }
            return _housekeepingTask;
        }

        private static async Task CleanUpExpiredGeofencesAsync()
        {
            try
            {
                var geofenceEvents = ShinyHost.Resolve<IGeofenceManager>();
                var dataService = ShinyHost.Resolve<IDataService>();

                if (dataService != null && geofenceEvents != null)
                {
                    // A missing cache falls back to an empty list, which leaves no region with a
                    // match, so every monitored region is stopped.
                    var theaterGeofenceEvents = dataService.GetCache<List<TheaterGeofenceEvent>>("GEOFENCE_EVENTS") ?? new List<TheaterGeofenceEvent>();
                    
                    await StopGeofenceRegions(theaterGeofenceEvents, geofenceEvents);
                    
                    // The cache entry expires at the next midnight; at 18:00 the span is six
                    // hours.
                    dataService.RemoveFromCollection<TheaterGeofenceEvent>("GEOFENCE_EVENTS", 
                        IsExpiredTheaterGeofenceEvent,
                        (DateTime.Today.AddDays(1) - DateTime.Now));
                }
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
        }

        private static async Task StopGeofenceRegions(List<TheaterGeofenceEvent> theaterGeofenceEvents, IGeofenceManager geofenceManager)
        {
            try
            {
                var geofenceRegions = await geofenceManager.GetMonitoredGeofenceRegions();
                foreach(var region in geofenceRegions)
                {
                    // Region identifiers are matched to tracking IDs while ignoring case.
                    var theaterGeofenceEvent = theaterGeofenceEvents.FirstOrDefault(geofenceEvent => string.Equals(region.Identifier, geofenceEvent.GetTrackingId(), StringComparison.OrdinalIgnoreCase));
                    if (theaterGeofenceEvent is null || !theaterGeofenceEvent.IsMonitoringWithInRange())
                    {
                        await geofenceManager.StopMonitoring(region.Identifier);
                    }
                }                        
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
        }

        private static bool IsExpiredTheaterGeofenceEvent(TheaterGeofenceEvent theaterGeofenceEvent)
        {
            // An event expires once the end of its monitoring window is earlier than the current
            // local time.
            return theaterGeofenceEvent.GetEndDateTimeMonitoringWindow() < DateTime.Now;
        }
    }
}
