/*
 * Formats Xamarin.Forms colors as uppercase hex strings by scaling each 0–1 channel by 255 and
 * truncating.
 */
using Xamarin.Forms;



namespace Lanrovo.Mobile.Forms.Extensions
{
    public static class ColorExtensions
    {
        public static string GetHexValue(this Color color)
        {
            var r = (int)(color.R * 255);
            var g = (int)(color.G * 255);
            var b = (int)(color.B * 255);
            var alpha = (int)(color.A * 255);
            // Alpha comes first (#AARRGGBB); for example, A=1, R=1, G=B=0.5 gives 255, 255, 127,
            // 127, so "#FFFF7F7F".
            var hex = $"#{alpha:X2}{r:X2}{g:X2}{b:X2}";

            return hex;
        }



        public static string GetHexValueNoAlpha(this Color color)
        {
            var r = (int)(color.R * 255);
            var g = (int)(color.G * 255);
            var b = (int)(color.B * 255);
            var hex = $"#{r:X2}{g:X2}{b:X2}";

            return hex;
        }
    }
}
