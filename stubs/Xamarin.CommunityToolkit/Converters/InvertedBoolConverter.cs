// Stand-in for the Xamarin.CommunityToolkit package (not served here): InvertedBoolConverter, true to false and back.
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.Converters
{
    /// <summary>Turns true into false and false into true, both ways. Any other value is an error.</summary>
    public class InvertedBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => Invert(value);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => Invert(value);

        private static bool Invert(object value)
        {
            if (value is bool flag)
                return !flag;

            throw new ArgumentException("The value is not a bool.", nameof(value));
        }
    }
}
