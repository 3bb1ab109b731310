/*
 * Background job that keeps the device's monitored geofence regions in step with a cached list of
 * theater geofence events. Run needs both services, background location permission and the
 * EnableGeofenceMonitoring setting in data/savedsettings.json. It then reads the events cached
 * under GEOFENCE_EVENTS and the regions already being monitored, matching the two
 * case-insensitively by tracking id. It stops regions that have no in-range event, starts regions
 * for in-range events, and finally removes expired events from the cache. Each helper catches and
 * logs its own exceptions, so a failure in one step does not skip the next.
 */
using Lanrovo.Mobile.Common;
using Lanrovo.Mobile.Common.Interfaces;
using Shiny;
using Shiny.Jobs;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.Models.Geofencing;
using System;
using Shiny.Locations;
using System.Collections.Generic;
using System.Threading.Tasks;
using Lanrovo.Mobile.Forms.Services;
using System.Threading;
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Mobile.Forms.Utilities;
using System.Linq;
using Newtonsoft.Json;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;

namespace Lanrovo.Mobile.Forms.Jobs
{
    public class MovieShowtimeJob : TalvabexBaseJob, IJob
    {
        /// <summary>
        /// The settings file is read from DataDir, and the setting name below must match exactly,
        /// including case.
        /// </summary>
        private const string ConfigSettingsFilename = "savedsettings.json";
        private const string EnableGeofenceMonitoringValue = "EnableGeofenceMonitoring";

        private readonly IDataService _dataService;
        private readonly IGeofenceManager _geofenceManager;
        /// <summary>
        /// Either service may be null, in which case Run returns without doing anything.
        /// </summary>
        public MovieShowtimeJob(IFileHandler fileHandler, ITalvabexTracer talvabexTracer, IDataService dataService, IGeofenceManager geofenceManager) : base(fileHandler, talvabexTracer)
        {
            _dataService = dataService;
            _geofenceManager = geofenceManager;
        }

        public async Task Run(JobInfo jobInfo, CancellationToken cancelToken)
        {
            try
            {
                if (_dataService != null && _geofenceManager != null)
                {
                    // Permission is checked first, so the settings file is not read without it; if
                    // either check fails, the run ends and regions are left as they are.
                    if (!await LocationServices.HasBackgroundLocationPermission() || !IsGeofenceMonitoringEnabled())
                    {
                        return;
                    }

                    // A missing cache entry becomes an empty list, so every monitored region is
                    // then stopped and none is started.
                    List<TheaterGeofenceEvent> theaterGeofenceEvents = _dataService.GetCache<List<TheaterGeofenceEvent>>("GEOFENCE_EVENTS") ?? new List<TheaterGeofenceEvent>();

                    // Stop and start both work from this one snapshot and act on disjoint sets:
                    // stop takes regions whose event is missing or out of range, and start takes
                    // in-range events that have no region.
                    List<GeofenceRegion> geofenceRegions = await _geofenceManager.GetMonitoredGeofenceRegions();
                    GetActiveGeofenceRegions(geofenceRegions);
                    await StopGeofenceRegions(theaterGeofenceEvents, geofenceRegions);
                    await StartGeofenceRegions(theaterGeofenceEvents, geofenceRegions);
                    GetWaitingTheaterGeofenceEvent(theaterGeofenceEvents);
                    GetActiveGeofenceRegions(geofenceRegions);
                    RemovedExpired(theaterGeofenceEvents);
                }
            }
            catch (Exception e)
            {
                LogException(e, "Run()");
            }
        }

        #region private member functions
        /// <summary>
        /// Starts a region for each non-null, in-range event whose tracking id has no region in the
        /// snapshot, and returns how many were started. The snapshot is not updated inside the
        /// loop, so two events that share a tracking id each start a region under that id. An
        /// exception ends the loop, but regions already started stay active.
        /// </summary>
        private async Task<int> StartGeofenceRegions(List<TheaterGeofenceEvent> theaterGeofenceEvents, List<GeofenceRegion> geofenceRegions)
        {
            List<GeofenceMonitoringResult> geofenceMonitoringResults = new List<GeofenceMonitoringResult>();
            try
            {
                foreach(var theaterGeofenceEvent in theaterGeofenceEvents)
                {
                    if (theaterGeofenceEvent != null
                    && theaterGeofenceEvent.IsMonitoringWithInRange()
                    && !geofenceRegions.Exists(region => string.Equals(region.Identifier, theaterGeofenceEvent.GetTrackingId(), StringComparison.OrdinalIgnoreCase)))
                    {
                        // The center comes from the event's coordinates and the radius from
                        // GeoFenceRadiusMeters; for example, 150 gives a 150 m circle.
                        Position center = new Position(theaterGeofenceEvent.Latitude, theaterGeofenceEvent.Longitude);
                        Distance radius = Distance.FromMeters(theaterGeofenceEvent.GeoFenceRadiusMeters);
                        // Both entry and exit notify, and SingleUse false keeps the region
                        // registered after it fires, so it stays until StopGeofenceRegions removes
                        // it.
                        GeofenceRegion geofenceRegion = new GeofenceRegion(identifier: theaterGeofenceEvent.GetTrackingId(), center: center, radius: radius)
                        {
                            NotifyOnEntry = true,
                            NotifyOnExit = true,
                            SingleUse = false
                        };
                        await _geofenceManager.StartMonitoring(geofenceRegion);
                        string logDetails = $"Started geofence region for {geofenceRegion.Identifier}.";
                        GeofenceMonitoringResult geofenceMonitoringResult = new GeofenceMonitoringResult()
                        {
                            Identifier = geofenceRegion.Identifier,
                            MonitoringStatuc = MonitoringStatuc.STARTED,
                            LogDetails = logDetails
                        };
                        geofenceMonitoringResults.Add(geofenceMonitoringResult);
                    }
                }
            }
            catch (Exception e)
            {
                LogException(e, "StartGeofenceRegions()");
            }

            return geofenceMonitoringResults.Count();
        }

        /// <summary>
        /// Stops every monitored region whose identifier matches no cached event, or whose first
        /// matching event is out of its monitoring range, and returns the number stopped. Only the
        /// first match counts, so a later duplicate event has no effect here. An exception ends the
        /// loop, but earlier stops are kept.
        /// </summary>
        private async Task<int> StopGeofenceRegions(List<TheaterGeofenceEvent> theaterGeofenceEvents, List<GeofenceRegion> geofenceRegions)
        {
            List<GeofenceMonitoringResult> geofenceMonitoringResults = new List<GeofenceMonitoringResult>();
            try
            {
                foreach(var region in geofenceRegions)
                {
                    TheaterGeofenceEvent theaterGeofenceEvent = theaterGeofenceEvents.FirstOrDefault(geofenceEvent => string.Equals(region.Identifier, geofenceEvent.GetTrackingId(), StringComparison.OrdinalIgnoreCase));
                    if (theaterGeofenceEvent == null || !theaterGeofenceEvent.IsMonitoringWithInRange())
                    {
                        await _geofenceManager.StopMonitoring(region.Identifier);
                        GeofenceMonitoringResult geofenceMonitoringResult = new GeofenceMonitoringResult()
                        {
                            Identifier = region.Identifier,
                            MonitoringStatuc = MonitoringStatuc.STOPPED,
                            LogDetails = "Stopped because no corresponding TheaterGeofenceEvent entry in cache or is out of the monitoring range."
                        };
                        geofenceMonitoringResults.Add(geofenceMonitoringResult);
                    }
                }
            }
            catch(Exception e)
            {
                LogException(e, "StopGeofenceRegions()");
            }

            return geofenceMonitoringResults.Count();
        }

        /// <summary>
        /// Records one ACTIVE result per region and returns the count, which equals the list's size
        /// unless an exception stops the loop.
        /// </summary>
        private int GetActiveGeofenceRegions(List<GeofenceRegion> geofenceRegions)
        {
            List<GeofenceMonitoringResult> geofenceMonitoringResults = new List<GeofenceMonitoringResult>();
            try
            {
                foreach (var geofenceRegion in geofenceRegions)
                {
                    string logDetails = $"Active geofence region for {geofenceRegion.Identifier}.";
                    GeofenceMonitoringResult geofenceMonitoringResult = new GeofenceMonitoringResult()
                    {
                        Identifier = geofenceRegion.Identifier,
                        MonitoringStatuc = MonitoringStatuc.ACTIVE,
                        LogDetails = logDetails
                    };
                    geofenceMonitoringResults.Add(geofenceMonitoringResult);
                }
            }
            catch (Exception e)
            {
                LogException(e, "GetActiveGeofenceRegions()");
            }

            return geofenceMonitoringResults.Count();
        }

        /// <summary>
        /// Counts non-null events that are out of range and whose monitoring window starts after
        /// now, recording each as WAITING; out-of-range events whose window start is now or earlier
        /// are not counted.
        /// </summary>
        private int GetWaitingTheaterGeofenceEvent(List<TheaterGeofenceEvent> theaterGeofenceEvents)
        {
            List<GeofenceMonitoringResult> geofenceMonitoringResults = new List<GeofenceMonitoringResult>();
            try
            {
                foreach (var theaterGeofenceEvent in theaterGeofenceEvents)
                {
                    if (theaterGeofenceEvent != null && !theaterGeofenceEvent.IsMonitoringWithInRange() && theaterGeofenceEvent.GetStartDateTimeMonitoringWindow() > DateTime.Now)
                    {
                        string identifier = theaterGeofenceEvent.GetTrackingId();
                        string logDetails = $"Geofence region waiting to be started for {identifier}.";
                        GeofenceMonitoringResult geofenceMonitoringResult = new GeofenceMonitoringResult()
                        {
                            Identifier = identifier,
                            MonitoringStatuc = MonitoringStatuc.WAITING,
                            LogDetails = logDetails
                        };
                        geofenceMonitoringResults.Add(geofenceMonitoringResult);
                    }
                }
            }
            catch (Exception e)
            {
                LogException(e, "GetWaitingTheaterGeofenceEvent()");
            }

            return geofenceMonitoringResults.Count();
        }

        /// <summary>
        /// Has the data service drop the GEOFENCE_EVENTS entries that IsExpiredTheaterGeofenceEvent
        /// accepts, and returns the service's result, or 0 if the call throws.
        /// </summary>
        private int RemovedExpired(List<TheaterGeofenceEvent> theaterGeofenceEvents)
        {
            int countOfRemoved = 0;
            try
            {
                // The third argument is the time left until the next local midnight: at 21:30 it
                // is 2 h 30 min, and just after midnight it is almost 24 h.
                countOfRemoved = _dataService.RemoveFromCollection<TheaterGeofenceEvent>("GEOFENCE_EVENTS", IsExpiredTheaterGeofenceEvent, DateTime.Today.AddDays(1) - DateTime.Now);
            }
            catch (Exception e)
            {
                LogException(e, "RemovedExpiredCachedTheaterGeoEvents");
            }
            return countOfRemoved;
        }

        /// <summary>
        /// An event is expired once its window end is earlier than the current local time; an end
        /// exactly equal to now is not yet expired.
        /// </summary>
        private static bool IsExpiredTheaterGeofenceEvent(TheaterGeofenceEvent theaterGeofenceEvent)
        {
            return theaterGeofenceEvent.GetEndDateTimeMonitoringWindow() < DateTime.Now;
        }

        /// <summary>
        /// Returns true only when the file exists and parses, and holds a setting named
        /// EnableGeofenceMonitoring whose value bool.TryParse reads as true, such as "true" or
        /// "True". A missing handler, file, setting or value, a value like "yes", or any exception
        /// gives false.
        /// </summary>
        private bool IsGeofenceMonitoringEnabled()
        {
            bool isGeofenceMonitoringEnabled = false;
            try
            {
                if (FileHandler != null && FileHandler.FileExists(DataDir, ConfigSettingsFilename))
                {
                    string jsonSavedSettings = FileHandler.ReadAllText(DataDir, ConfigSettingsFilename);
                    ConfigSettings configSettings = JsonConvert.DeserializeObject<ConfigSettings>(jsonSavedSettings);
                    // If Settings is null, FirstOrDefault throws ArgumentNullException, and the
                    // catch leaves the result false.
                    ConfigSetting configSetting = configSettings?.Settings.FirstOrDefault(setting => string.Equals(setting.Name, EnableGeofenceMonitoringValue));
                    bool.TryParse(configSetting?.Value, out isGeofenceMonitoringEnabled);
                }
            }
            catch (Exception e)
            {
                LogException(e, nameof(IsGeofenceMonitoringEnabled));
            }
            return isGeofenceMonitoringEnabled;
        }
        #endregion private member functions
    }
}
