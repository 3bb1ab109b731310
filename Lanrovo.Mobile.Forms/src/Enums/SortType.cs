/*
 * List ordering options: Popular is the default at 0, then release date or alphabetical.
 */
namespace Lanrovo.Mobile.Forms.Enums {
    public enum SortType {
        Popular,
        ReleaseDate,
        Alphabetical
    }
}
