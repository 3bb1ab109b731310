/*
 * Converts between decimals and US-dollar currency text in both directions: Convert always formats
 * with en-US rules, and ConvertBack parses the text back with a broad set of number styles.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Converters
{
    public class DecimalToUSDollarConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            CultureInfo cultureInfo = CultureInfo.CreateSpecificCulture("en-US");
            // Pattern 1 writes negatives with a leading minus, so -5.25m becomes "-$5.25" rather
            // than the parenthesised form.
            cultureInfo.NumberFormat.CurrencyNegativePattern = 1;

            if (!(value is decimal || value is decimal?))
                throw new ArgumentException("Value must be a decimal.", "value");

            decimal decimalValue = (decimal)value;

            // A parameter of exactly "N" negates the value, so 12.50m is shown as "-$12.50".
            if (parameter != null && parameter is string && (string)parameter == "N")
                decimalValue = decimalValue * -1;

            return decimalValue.ToString("C", cultureInfo);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is string))
                throw new ArgumentException("Value must be a string.", "value");

            return decimal.Parse(value as string, NumberStyles.AllowCurrencySymbol | NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign | NumberStyles.AllowLeadingWhite | NumberStyles.AllowThousands | NumberStyles.AllowTrailingSign | NumberStyles.AllowTrailingWhite);
        }
    }
}
