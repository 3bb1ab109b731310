/*
 * Maps a boolean binding value to one of two configurable objects of type T. Converting back
 * returns true only when the value equals TrueObject.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Converters
{
    public class BoolToObjectConverter<T> : IValueConverter
    {
        public T TrueObject { get; set; }
        public T FalseObject { get; set; }

        /// <summary>
        /// The bound value must be a bool, or the cast throws.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => (bool)value ? TrueObject : FalseObject;


        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            T convertedValue = (T)value;

            return convertedValue.Equals(TrueObject);
        }
    }
}
