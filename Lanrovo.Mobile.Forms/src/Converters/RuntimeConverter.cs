/*
 * Shows a minute count as hours and minutes, e.g. 135 becomes "2 hr 15 min"; zero, negative or
 * non-int input gives an empty string.
 */
using System;
using System.Globalization;

namespace Lanrovo.Mobile.Forms.Converters
{
    public class RuntimeConverter : EmptyStringForwardOnlyConverterBase<int>
    {
        protected override string Convert(int value, object parameter, CultureInfo culture)
        {
            if (value <= 0)
            {
                return string.Empty;
            }
            var time = TimeSpan.FromMinutes(value);

            return string.Format("{0} hr {1} min", time.Hours, time.Minutes);
        }
    }
}
