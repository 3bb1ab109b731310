// Stand-in for the Xamarin.Forms.Maps package (not served here): Position, MapSpan and Distance, the geometry a Map is given.
namespace Xamarin.Forms.Maps
{
    /// <summary>A latitude and longitude in degrees.</summary>
    public readonly struct Position
    {
        public Position(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        internal double Latitude { get; }

        internal double Longitude { get; }
    }

    /// <summary>A length, kept in meters.</summary>
    public readonly struct Distance
    {
        private const double MetersPerMile = 1609.344;

        private Distance(double meters)
        {
            Meters = meters;
        }

        internal double Meters { get; }

        public static Distance FromMiles(double miles) => new Distance(miles * MetersPerMile);
    }

    /// <summary>The region a Map shows: a center and a radius around it.</summary>
    public class MapSpan
    {
        private MapSpan(Position center, Distance radius)
        {
            Center = center;
            Radius = radius;
        }

        internal Position Center { get; }

        internal Distance Radius { get; }

        public static MapSpan FromCenterAndRadius(Position center, Distance radius) => new MapSpan(center, radius);
    }
}
