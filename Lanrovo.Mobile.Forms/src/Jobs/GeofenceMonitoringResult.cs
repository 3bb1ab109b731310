/*
 * Records one region's identifier, monitoring status and log text from the showtime job.
 */
namespace Lanrovo.Mobile.Forms.Jobs
{
    public class GeofenceMonitoringResult
    {
        public string Identifier { get; set; }
        public MonitoringStatuc MonitoringStatuc { get; set; }
        public string LogDetails { get; set; }
    }
}
