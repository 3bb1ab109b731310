/*
 * Masks a card number to its last four characters behind "...", e.g. "1234567812345678" becomes
 * "...5678"; blank input becomes empty.
 */
using System;
using System.Globalization;

namespace Lanrovo.Mobile.Forms.Converters
{
    public class PaymentCardNumberConverter : ForwardOnlyConverterBase<string, string>
    {
        private const string CARD_PREFIX = "...";

        protected override string Convert(string value, object parameter, CultureInfo culture)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return string.Empty;
            }
            if (value.Length >= 4)
            {
                return CARD_PREFIX + value.Substring(value.Length - 4);
            }
            // Values shorter than four are kept whole, so "12" becomes "...12".
            return CARD_PREFIX + value;
        }
    }
}
