/*
 * Formats the bound value with a composite format string passed as the converter parameter.
 * Without a string parameter it yields an empty string, and it converts in one direction only.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Converters
{
    public class StringFormatConverter : IValueConverter
    {
        #region IValueConverter implementation

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Example: the parameter "Total {0}" with 5 gives "Total 5". string.Format here uses
            // the current culture, not the culture argument.
            if (parameter is string format)
                return string.Format(format, value);

            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
