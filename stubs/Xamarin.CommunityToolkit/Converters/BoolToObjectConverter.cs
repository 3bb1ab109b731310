// Stand-in for the Xamarin.CommunityToolkit package (not served here): BoolToObjectConverter, a bool to one of two given values.
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.Converters
{
    /// <summary>
    /// Gives TrueObject for true and FalseObject for false. Back, a value equal to TrueObject
    /// gives true and any other value false. XAML picks T with x:TypeArguments, so its text
    /// values go through T's own converter (for example Thickness "20,25,20,0").
    /// </summary>
    public class BoolToObjectConverter<T> : IValueConverter
    {
        public T TrueObject { get; set; }

        public T FalseObject { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool flag)
                return flag ? TrueObject : FalseObject;

            throw new ArgumentException("The value is not a bool.", nameof(value));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            => Equals(value, TrueObject);
    }

    /// <summary>BoolToObjectConverter with values of any type (XAML text stays a string).</summary>
    public class BoolToObjectConverter : BoolToObjectConverter<object>
    {
    }
}
