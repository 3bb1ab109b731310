/*
 * How a movie detail view is located: by zip code, coordinates or theater, or unlocated.
 */
namespace Lanrovo.Mobile.Forms.Enums {
    public enum MovieDetailMode {
        ZipCode,
        GeoCoordinates,
        Theater,
        Unlocated
    }
}
