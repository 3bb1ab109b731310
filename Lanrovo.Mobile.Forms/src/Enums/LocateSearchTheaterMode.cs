/*
 * Two theater search modes: search alone, or also search nearby theaters.
 */
namespace Lanrovo.Mobile.Forms.Enums {
    public enum LocateSearchTheaterMode {
        SearchOnly,
        SearchNearByTheaters
    }
}
