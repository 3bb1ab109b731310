/*
 * Chooses whether theater navigation creates a new item or updates an existing one.
 */
namespace Lanrovo.Mobile.Forms.Enums {
    public enum TheaterItemNavigationMode {
        New,
        UpdateExisting
    }
}
