/*
 * Extracts the target Url from a WebNavigatingEventArgs; any other value, including null, throws
 * ArgumentException, and ConvertBack throws NotImplementedException, so only one-way use works.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Converters
{
    public class WebEventArgsToUrlStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is WebNavigatingEventArgs tapargs))
            {
                throw new System.ArgumentException("Expected TappedEventArgs as value", "value");
            }

            return tapargs.Url;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
