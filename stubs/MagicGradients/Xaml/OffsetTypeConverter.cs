// Stand-in for the MagicGradients package (not served here): OffsetTypeConverter, a gradient stop's offset from text.
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MagicGradients.Xaml
{
    /// <summary>
    /// Reads an offset such as "0.6" in the invariant culture and gives a float, the type of
    /// Xamarin.Forms' GradientStop.OffsetProperty.
    /// </summary>
    [TypeConversion(typeof(float))]
    public class OffsetTypeConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value)
            => float.Parse(value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
    }
}
