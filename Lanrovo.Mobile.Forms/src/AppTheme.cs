/*
 * Two-value theme choice, Light or Dark, with Light at value 0 as the default.
 */
using System.Runtime.CompilerServices;
namespace Lanrovo.Mobile.Forms {
    public enum AppTheme {
        Light,
        Dark
    }
}
