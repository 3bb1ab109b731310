/*
 * Parsing helpers for optional date text. An empty or null string counts as valid and converts to
 * null; any other text is parsed with the current culture's rules.
 */
using System;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    internal static class StringExtentsions
    {
        public static bool IsValidDateTime(this string dateString)
        {
            if (string.IsNullOrEmpty(dateString))
            {
                // Empty input passes validation, so a blank optional date field is accepted.
                return true;
            }
            if (DateTime.TryParse(dateString, out DateTime dateTime))
            {
                return true;
            }
            return false;
        }

        public static DateTime? ToDateTime(this string dateTimeString)
        {
            if (string.IsNullOrEmpty(dateTimeString))
            {
                return default(DateTime?);
            }
            if (DateTime.TryParse(dateTimeString, out DateTime dateTime))
            {
                return dateTime;
            }
            // Text that fails to parse also yields null, so only IsValidDateTime tells bad text
            // apart from empty text.
            return default(DateTime?);
        }
    }
}
