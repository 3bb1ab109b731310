/*
 * Formats a phone number from its digits alone, cut to ten and grouped by length, and ConvertBack
 * strips every non-digit again.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Converters
{
    public class PhoneNumberConverter : IValueConverter
    {
        private const int MAX_PHONE_LENGTH = 10;
        /// <summary>
        /// Matches each non-digit, so replacing matches with an empty string keeps only digits.
        /// </summary>
        private static Regex digitsOnly = new Regex(@"[^\d]");

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return FormatPhone(value as string);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return digitsOnly.Replace(value.ToString(), "");
        }

        public string FormatPhone(string phone)
        {
            if (string.IsNullOrEmpty(phone))
            {
                return string.Empty;
            }
            var s = digitsOnly.Replace(phone, "");
            // Digits beyond the tenth are dropped from the end.
            if (s.Length > MAX_PHONE_LENGTH)
            {
                s = s.Substring(0, MAX_PHONE_LENGTH);
            }
            // Grouping follows length: "555" stays "555", "5551234" becomes "555-1234", and
            // "55512345678" is cut to "5551234567" and becomes "(555) 123-4567".
            if (s.Length <= 3)
            {
                return s;
            }
            else if (s.Length <= 7)
            {
                return $"{s.Substring(0, 3)}-{s.Substring(3)}";
            }
            else
            {
                return $"({s.Substring(0, 3)}) {s.Substring(3, 3)}-{s.Substring(6)}";
            }
        }
    }
}
