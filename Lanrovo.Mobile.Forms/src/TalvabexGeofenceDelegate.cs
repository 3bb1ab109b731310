/*
 * Reacts to geofence transitions that Shiny reports, writing every transition to a geofence trace
 * file. Only an entry goes further. An entry looks up a TheaterGeofenceEvent cached under the
 * region's identifier and checks whether the current time falls within the configured number of
 * minutes either side of that event's showtime. Inside the window it sends a theaterArrived event
 * to Iterable, then stops monitoring the region and clears the cached entry, so a later entry
 * finds nothing to act on. An entry after the window only stops monitoring and clears the cache.
 * An entry before the window changes nothing, so a later entry can still match.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Lanrovo.Framework;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.Models.Geofencing;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.Services.Iterable;
using Shiny.Locations;
using Shiny.Notifications;

namespace Lanrovo.Mobile.Forms
{
    /// <summary>
    /// Shiny builds this delegate through UseGeofencing in TalvabexShinyStartup, and its services
    /// come from the app's container.
    /// </summary>
    public class TalvabexGeofenceDelegate : IGeofenceDelegate
    {
        private readonly IIterable _iterable;
        private readonly IDataService _dataService;
        private readonly IGeofenceManager _geofenceManager;
        private readonly INotificationManager _notification;

        // Constructor using Shiny's Dependency Injection
        public TalvabexGeofenceDelegate(IIterable iterable, IDataService dataService, IGeofenceManager geofenceManager, INotificationManager notificationManager)
        {
            _iterable = iterable;
            _dataService = dataService;
            _geofenceManager = geofenceManager;
            _notification = notificationManager;
        }

        public async Task OnStatusChanged(GeofenceState newStatus, GeofenceRegion region)
        {
            // Each case awaits its steps in sequence: trace, then notification, then for an entry
            // the window check. A state that matches no case is ignored.
            switch (newStatus)
            {
                case GeofenceState.Entered:
                    MobileApp.Instance.TraceInfo("GEOFENCE", $"GeoFence Event: ENTERED  - Identifier: {region.Identifier}",
                        "GeofenceTracer.txt", true);
                    await SendLocalNotification("Entered GeoFence", $"GeoFence Event: ENTERED  - Identifier: {region.Identifier}");
                    await OnGeofenceEntered(region); 
                    break;

                case GeofenceState.Exited:
                    MobileApp.Instance.TraceInfo("GEOFENCE", $"GeoFence Event: EXITED  - Identifier: {region.Identifier}",
                        "GeofenceTracer.txt", true);
                    await SendLocalNotification("Exited GeoFence", $"GeoFence Event: EXITED  - Identifier: {region.Identifier}");
                    break;

                case GeofenceState.Unknown:
                    MobileApp.Instance.TraceInfo("GEOFENCE", $"GeoFence Event: UNKNOWN  - Identifier: {region.Identifier}",
                        "GeofenceTracer.txt", true);
                    break;
            }
        }

        private async Task OnGeofenceEntered(GeofenceRegion region)
        {
            try
            {
                // The window is read from the app settings on each entry, so a changed setting
                // applies to the next transition without re-registering the region.
                var windowMinutes = MobileApp.Instance.Settings.GeofenceShowtimeWindowMinutes;
                string regionIdentifier = region.Identifier;
                var geofenceEvent = _dataService.GetCache<TheaterGeofenceEvent>(regionIdentifier);
                // Acts only when an event is cached under the region's identifier and that event's
                // tracking id equals the identifier. Otherwise the else branch just traces the
                // mismatch.
                if (geofenceEvent != null && geofenceEvent.GetTrackingId() == regionIdentifier)
                {
                    // Example: a showtime at 19:30 with a 30-minute window gives an accepted range
                    // of 19:00 to 20:00, with both ends inclusive.
                    var movieStart = geofenceEvent.MovieStartDateTime.AddMinutes(-windowMinutes);
                    var movieRangeEnd = geofenceEvent.MovieStartDateTime.AddMinutes(windowMinutes);
                    var enteredTime = DateTime.Now;

                    // An entry before movieStart matches neither branch, so monitoring and the
                    // cached event are both kept for a later entry.
                    if (enteredTime >= movieStart && enteredTime <= movieRangeEnd)
                    {
                        MobileApp.Instance.TraceInfo("GEOFENCE", $"Geofence Event within the timeframe for identifier {region.Identifier}.", "GeofenceTracer.txt", true);
                        await SendLocalNotification("Active GeoFence Window", $"Geofence Event within the timeframe for identifier {region.Identifier}.");
                        string eventTypeApiName = "theaterArrived";
                        // Every value is sent as a string, and the two date fields go through
                        // FormatForIterable.
                        var parameters = new Dictionary<string, string>()
                        {
                            {"theaterId", geofenceEvent.TheaterId.ToString()},
                            {"movieId", geofenceEvent.MovieId.ToString()},
                            {"emailAddress", geofenceEvent.EmailAddress},
                            {"movieName", geofenceEvent.MovieName},
                            {"movieStartDateTime", geofenceEvent.MovieStartDateTime.FormatForIterable()},
                            {"snacksInATapPurchased", geofenceEvent.SnacksInATapPurchase.ToString()},
                            {"concessionReadyDateTime", geofenceEvent.ConcessionReadyDateTime.FormatForIterable()},
                            {"showtimeId", geofenceEvent.ShowtimeId.ToString()}
                        };
                        if (_iterable != null)
                        {
                            MobileApp.Instance.TraceInfo("GEOFENCE",
                                $"Iterable service available to track theaterArrived Event for identifier {region.Identifier}.",
                                "GeofenceTracer.txt", true);
                            // The boolean result decides only which trace and notification follow.
                            // A failed track still reaches the monitoring stop and cache clear
                            // below.
                            if (await _iterable?.TrackEventAsync(eventTypeApiName, Account.Instance.Customer, parameters))
                            {
                                MobileApp.Instance.TraceInfo("GEOFENCE", $"Geofence Iterable Event tracked for identifier {region.Identifier}.",
                                    "GeofenceTracer.txt", true);
                                await SendLocalNotification("Geofence Iterable Event", $"Geofence Iterable Event tracked for identifier {region.Identifier}.");
                            }
                            else
                            {
                                MobileApp.Instance.TraceInfo("GEOFENCE", $"Geofence Iterable Event failed for identifier {region.Identifier}.",
                                    "GeofenceTracer.txt", true);
                                await SendLocalNotification("Geofence Iterable Event", $"Geofence Iterable Event failed for identifier {region.Identifier}.");
                            }
                        }
                        else
                        {
                            MobileApp.Instance.TraceInfo("GEOFENCE",
                                $"Iterable service is null while attempting to track theaterArrived Event for identifier {region.Identifier}.",
                                "GeofenceTracer.txt", true);
                            await SendLocalNotification("Geofence Iterable Event", $"Iterable service is null while attempting to track theaterArrived Event for identifier {region.Identifier}.");
                        }

                        // Monitoring stops before the cache is cleared. If StopMonitoring throws,
                        // the catch below runs and the cached event stays in place.
                        await _geofenceManager.StopMonitoring(region.Identifier);
                        MobileApp.Instance.TraceInfo("GEOFENCE", $"Geofence monitoring stopped for identifier {region.Identifier}",
                            "GeofenceTracer.txt", true);

                        _dataService.ClearCache(regionIdentifier);
                    }
                    else if(enteredTime >= movieRangeEnd)
                    {
                        // An entry at exactly movieRangeEnd is taken by the first branch, because
                        // its test is inclusive, so this branch handles only entries after the
                        // window.
                        await _geofenceManager.StopMonitoring(region.Identifier);
                        _dataService.ClearCache(regionIdentifier);
                        MobileApp.Instance.TraceInfo("GEOFENCE", $"Geofence monitoring stopped due to showtime past the timeframe for identifier {region.Identifier}.",
                            "GeofenceTracer.txt", true);
                    }
                }
                else
                {
                    // The first trace shows whether the lookup found nothing. When it reports
                    // false, the cached event exists but its tracking id differs from the detected
                    // identifier logged next.
                    MobileApp.Instance.TraceInfo("GEOFENCE", $"GeoFence event is null: {geofenceEvent == null}", "GeofenceTracer.txt", true);
                    MobileApp.Instance.TraceInfo("GEOFENCE", $"Detected GeoFence ID: {regionIdentifier}", "GeofenceTracer.txt", true);
                }
            }
            catch (Exception ex)
            {
                // The exception is traced and not rethrown, so OnStatusChanged completes normally.
                // Steps after the failing one, such as stopping monitoring, do not run.
                MobileApp.Instance.TraceError("GEOFENCE", $"MESSAGE: {ex.Message} | STACKTRACE: {ex.StackTrace}");
            }
        }

        async Task SendLocalNotification(string title, string msg)
        {
        }
    }
}
