/*
 * Formats a DateTime using the converter parameter as format string, or with plain ToString when
 * the parameter is absent, empty or not a string.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Converters
{
    public class DateTimeFormatConverter : EmptyStringForwardOnlyConverterBase<DateTime>
    {
        protected override string Convert(DateTime value, object parameter, CultureInfo culture)
        {
            var format = parameter as string;
            if (format != null && format.Length > 0)
            {
                return value.ToString(format);
            }
            return value.ToString();
        }
    }
}
