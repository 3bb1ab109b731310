/*
 * Tracer file name and log tag for geofence tracing, plus a cache key for the geofence event
 * collection.
 */
using System.Runtime.CompilerServices;
namespace Lanrovo.Mobile.Forms.Constants {
    public static class GeofenceConstants {
        public const string TracerFilename = "GeofenceTracer.txt";
        public const string TracerTag = "GEOFENCE";
        public const string GeofenceCollectionCacheKey = "GEOFENCE_EVENTS";
    }
}
