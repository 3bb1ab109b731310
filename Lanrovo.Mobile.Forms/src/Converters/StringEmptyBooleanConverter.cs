/*
 * Yields true for a string with any non-whitespace character, false for blank text or non-string
 * input.
 */
using System;
using System.Globalization;

namespace Lanrovo.Mobile.Forms.Converters
{
    public class StringEmptyBooleanConverter : ForwardOnlyConverterBase<string, bool>
    {
        protected override bool Convert(string value, object parameter, CultureInfo culture)
        {
            return !string.IsNullOrWhiteSpace(value);
        }
    }
}
