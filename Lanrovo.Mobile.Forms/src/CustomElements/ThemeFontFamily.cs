/*
 * Three font weights a themed label can use: Regular, Medium and Bold.
 */
namespace Lanrovo.Mobile.Forms.CustomElements {
    public enum ThemeFontFamily {
        Regular,
        Medium,
        Bold
    }
}
