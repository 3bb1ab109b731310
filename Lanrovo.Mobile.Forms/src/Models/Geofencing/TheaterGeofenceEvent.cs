/*
 * Describes one theater geofence event for a showtime and derives a text identifier and a
 * monitoring time window from it. GetTrackingId builds the identifier from the event type,
 * theater, movie and start time. Identifier, Equals and GetHashCode all rely on that identifier,
 * so two events sharing those four values count as equal whatever their other fields hold. The
 * window helpers subtract and add GeofenceShowtimeWindowMinutes around MovieStartDateTime, and
 * IsMonitoringWithInRange compares the local clock against that span.
 */
using System;
using Lanrovo.Mobile.Forms.Extensions;

namespace Lanrovo.Mobile.Forms.Models.Geofencing
{
    public class TheaterGeofenceEvent
    {
        /// <summary>
        /// Recomputed on every read, so it reflects later changes to the four source properties.
        /// </summary>
        public string Identifier => this.GetTrackingId();

        public TheaterGeofenceEventType EventType { get; set; }

        public DateTime MovieStartDateTime { get; set; }

        public int TheaterId { get; set; }

        public int MovieId { get; set; }
        
        public string EmailAddress { get; set; }

        public string MovieName { get; set; }

        public DateTime ConcessionReadyDateTime { get; set; }

        public bool SnacksInATapPurchase { get; set; }

        public int ShowtimeId { get; set; }

        public int GeoFenceRadiusMeters { get; set; }

        public int GeofenceShowtimeWindowMinutes { get; set; }
        
        public float Latitude { get; set; }

        public float Longitude { get; set; }

        public bool Equals(TheaterGeofenceEvent other)
        {
            // A null other yields null on the right, while Identifier is never null, so the result
            // is false.
            return Identifier == other?.Identifier;
        }

        public override bool Equals(object obj)
        {
            return obj is TheaterGeofenceEvent objTheaterGeofenceEvent && Equals(objTheaterGeofenceEvent);
        }

        public override int GetHashCode()
        {
            return Identifier?.GetHashCode() ?? 0;
        }
    }

    public static class TheaterGeofenceEventExtensions
    {
        public static string GetTrackingId(this TheaterGeofenceEvent geofenceEvent)
        {
            var tpName = geofenceEvent.EventType.ToString();
            var formattedStartDateTime = geofenceEvent.MovieStartDateTime.FormatForIterable();
            var theaterId = geofenceEvent.TheaterId.ToString();
            var movieId = geofenceEvent.MovieId.ToString();

            // Example: theater 12 and movie 34 give "{EventType}_12_34_{formatted start}", and
            // then every space in the whole string is removed.
            var tpvName = $"{tpName}_{theaterId}_{movieId}_{formattedStartDateTime}";
            tpvName = tpvName.Replace(" ", "");

            return tpvName;
        }

        public static DateTime GetStartDateTimeMonitoringWindow(this TheaterGeofenceEvent geofenceEvent)
        {
            // With a 19:00 start and a 30-minute window, the window runs from 18:30 to 19:30.
            return geofenceEvent.MovieStartDateTime.AddMinutes(-geofenceEvent.GeofenceShowtimeWindowMinutes);
        }

        public static DateTime GetEndDateTimeMonitoringWindow(this TheaterGeofenceEvent geofenceEvent)
        {
            return geofenceEvent.MovieStartDateTime.AddMinutes(geofenceEvent.GeofenceShowtimeWindowMinutes );
        }

        public static bool IsMonitoringWithInRange(this TheaterGeofenceEvent geofenceEvent)
        {
            // Both ends are inclusive. A negative window puts the start after the end, so the
            // result is then false.
            return GetStartDateTimeMonitoringWindow(geofenceEvent) <= DateTime.Now &&
                DateTime.Now <= GetEndDateTimeMonitoringWindow(geofenceEvent);
        }
    }
}
