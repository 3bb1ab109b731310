/*
 * Watch-list change kind whose values start at 1, so a default of 0 matches neither member.
 */
namespace Lanrovo.Mobile.Forms.Enums {
    public enum WatchListChangeAction {
        Add = 1,
        Remove = 2
    }
}
