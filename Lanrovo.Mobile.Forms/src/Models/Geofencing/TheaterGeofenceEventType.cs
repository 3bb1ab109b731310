/*
 * Single-member enum, so ArrivedExited is both its only value and its default.
 */
namespace Lanrovo.Mobile.Forms.Models.Geofencing {
    public enum TheaterGeofenceEventType {
        ArrivedExited
    }
}
