/*
 * Formats a DateTime with the parameter as format string, then lowercases it, e.g. "h:mm tt" gives
 * "7:30 pm"; without a format it uses plain ToString.
 */
using System;
using System.Globalization;

namespace Lanrovo.Mobile.Forms.Converters
{
    public class TimeFormatConverter : EmptyStringForwardOnlyConverterBase<DateTime>
    {
        protected override string Convert(DateTime value, object parameter, CultureInfo culture)
        {
            var format = parameter as string;

            if (format != null && format.Length > 0)
            {
                return value.ToString(format).ToLower();
            }
            return value.ToString();
        }
    }
}
