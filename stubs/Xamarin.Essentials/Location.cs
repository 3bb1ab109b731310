// Stand-in for Xamarin.Essentials' Geolocation, Permissions and Connectivity: a fixed position (Kansas City), every permission granted, Internet access.
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public class Location
    {
        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; set; }

        public double Longitude { get; set; }
    }

    public enum GeolocationAccuracy
    {
        Lowest,
        Medium
    }

    public class GeolocationRequest
    {
        public GeolocationRequest(GeolocationAccuracy accuracy)
        {
        }
    }

    public static class Geolocation
    {
        public static Task<Location> GetLocationAsync(GeolocationRequest request) => Task.FromResult(Fixed());

        public static Task<Location> GetLastKnownLocationAsync() => Task.FromResult(Fixed());

        static Location Fixed() => new Location(39.0997, -94.5786);
    }

    public enum PermissionStatus
    {
        Unknown,
        Denied,
        Granted
    }

    public static class Permissions
    {
        public abstract class BasePermission
        {
        }

        public class LocationWhenInUse : BasePermission
        {
        }

        public class LocationAlways : BasePermission
        {
        }

        public class CalendarRead : BasePermission
        {
        }

        public class CalendarWrite : BasePermission
        {
        }

        public static Task<PermissionStatus> CheckStatusAsync<TPermission>() where TPermission : BasePermission, new() =>
            Task.FromResult(PermissionStatus.Granted);

        public static Task<PermissionStatus> RequestAsync<TPermission>() where TPermission : BasePermission, new() =>
            Task.FromResult(PermissionStatus.Granted);

        public static bool ShouldShowRationale<TPermission>() where TPermission : BasePermission, new() => false;
    }

    public enum NetworkAccess
    {
        Unknown,
        None,
        Local,
        Internet
    }

    public static class Connectivity
    {
        public static NetworkAccess NetworkAccess => NetworkAccess.Internet;
    }
}
