/*
 * String helpers for the forms app: masking card numbers and email addresses for display, mapping
 * format display names to image resource names, building URL query strings and sorting seat lists.
 * The three Append methods share GetQueryStringOperator, which picks '?' or '&' from whether the
 * URL already contains '?'. Because of this, calls can be chained on the returned string and each
 * later parameter is joined with '&'. TicketSeatsOrdered relies on PadNumbers so that numbers
 * inside seat labels compare by value rather than character by character.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// Returns the LAST 4 characters in a Credit Card number used with Worldpay.
        /// </summary>
        /// <returns>4 character string.</returns>
        /// <param name="origString">String containing the Credit Card number.</param>
        public static string Last4(this string origString)
        {
            // Strings of three or fewer characters are returned unchanged; for example
            // "1234567890" gives "7890", and a four-character string is returned whole.
            if (origString.Length <= 3)
                return origString;
            else
                return origString.Substring(origString.Length - 4, 4);
        }

        /// <summary>
        /// Returns a masked email address.
        /// </summary>
        /// <returns>a masked email address.</returns>
        public static string MaskedEmail(this string origEmailAddress)
        {
            string regex =
                @"(?<=[\w]{1})[\w-\._\+%]*(?=[\w]{1}@)";

            // Addresses shorter than four characters are returned unmasked.
            if (origEmailAddress.Length < 4)
                return origEmailAddress;

            return Regex.Replace(origEmailAddress, regex, m => new string('*', m.Length));
        }

        public static string FormatUriSegmentName(this string unformattedSegmentName)
        {
            // Trimming happens before slashes are removed, so " /Movies/ " gives "movies", but "/
            // x" keeps its inner space and gives " x".
            return unformattedSegmentName.ToLowerInvariant().Trim().Replace("/", string.Empty);
        }

        public static string ToImageName(this string value)
        {
            var imageName = string.Empty;
            // Any name not listed here returns an empty string.
            switch (value)
            {
                case "Lanrovo XD":
                    imageName = App.Current.NamedResources.xdImage;
                    break;
                case "RealD 3D":
                    imageName = App.Current.NamedResources.reald3dImage;
                    break;
                case "Auro Sound":
                    imageName = App.Current.NamedResources.auro2Image;
                    break;
                case "D-BOX":
                    imageName = App.Current.NamedResources.dboxImage;
                    break;
                case "Immersive Cinema":
                    imageName = App.Current.NamedResources.immersiveCinemaImage;
                    break;
                case "IMAX 2D":
                    imageName = App.Current.NamedResources.imax2dImage;
                    break;
                case "IMAX 3D":
                    imageName = App.Current.NamedResources.imax3dImage;
                    break;
                case "Ultra 3D":
                    imageName = App.Current.NamedResources.ultra3dImage;
                    break;
                case "Dolby Atmos":
                    imageName = App.Current.NamedResources.dolbyAtmosImage;
                    break;
                case "Camp Lanrovo":
                    imageName = App.Current.NamedResources.campLanrovoImage;
                    break;
                case "ScreenX":
                    imageName = App.Current.NamedResources.screenXImage;
                    break;
            }

            return imageName;
        }

        public static bool IsDigitsOnly(this string value)
        {
            if (string.IsNullOrEmpty(value))
                return false;

            // Only ASCII '0' to '9' pass; signs, decimal points and other digit scripts return
            // false, as do null and empty input.
            foreach (char c in value)
                if (c < '0' || c > '9')
                    return false;

            return true;
        }

        /// <summary>
        /// Appends the confirmation query string to the provided URL
        /// </summary>
        /// <param name="url"></param>
        /// <param name="confirmationNumber"></param>
        /// <param name="token">Authentication token. Optional.</param>
        /// <param name="customer_id">Authentication customer_id. Optional.</param>
        /// <returns></returns>
        public static string AppendConfirmationQueryString(this string url, long confirmationNumber, string token = null, int customer_id = 0)
        {
            // Null or empty URLs give an empty string rather than a bare query string.
            if (string.IsNullOrEmpty(url))
            {
                return string.Empty;
            }

            var queryStringAppender = GetQueryStringOperator(url);

            if (string.IsNullOrEmpty(token))
            {
                // With no token, only the confirmation number is added; for example, a URL with no
                // '?' and number 123 gains "?confirmationNumber=123". The token and customer_id
                // values are inserted as they are.
                url += $"{queryStringAppender}confirmationNumber={confirmationNumber}";
            }
            else
            {
                url += $"{queryStringAppender}confirmationNumber={confirmationNumber}&token={token}&customer_id={customer_id}";
            }

            return url;
        }

        public static string AppendTrackingQueryString(this string url, bool isTrackingAllowed)
        {
            if (string.IsNullOrEmpty(url))
            {
                return string.Empty;
            }

            var queryStringAppender = GetQueryStringOperator(url);
                        
            // The flag is inverted: allowed tracking writes ActivityOptOut=0, and disallowed
            // tracking writes 1.
            url += $"{queryStringAppender}ActivityOptOut={(isTrackingAllowed ? 0 : 1)}";
            
            return url;
        }

        public static string AppendQueryString(this string url, string queryString)
        {
            if (string.IsNullOrEmpty(url))
            {
                return string.Empty;
            }

            // An empty queryString leaves the URL untouched, so no dangling '?' or '&' is added.
            if (string.IsNullOrEmpty(queryString))
            {
                return url;
            }

            var queryStringAppender = GetQueryStringOperator(url);
            // queryString should not start with '?' or '&', because the separator is added here.
            url = url + queryStringAppender + queryString;

            return url;
        }

        public static bool CaseInsensitiveContains(this string text, string value,
            StringComparison stringComparison = StringComparison.OrdinalIgnoreCase)
        {
            // The default is ordinal and case-insensitive, but a caller can pass any comparison,
            // including a case-sensitive one.
            return text.IndexOf(value, stringComparison) >= 0;
        }

        /// <summary>
        /// Orders a list of delimited seat numbers in ascending (default) or descending order while preserving the list's alphanumeric characters.
        /// </summary>
        /// <param name="ticketSeatsFormatted"></param>
        /// <param name="delimiter"></param>
        /// <param name="asc"></param>
        /// <returns></returns>
        public static string TicketSeatsOrdered(this string ticketSeatsFormatted, char delimiter = ',', bool asc = true)
        {
            if (String.IsNullOrWhiteSpace(ticketSeatsFormatted))
            {
                return "";
            }

            // All spaces are removed before splitting. For example, "A10, A2,B1" sorts by the keys
            // "A0000000010", "A0000000002" and "B0000000001", giving "A2, A10, B1".
            string[] strSeats = ticketSeatsFormatted.Replace(" ", "").Split(delimiter);

            var sortedSeats = asc
                ? strSeats.OrderBy(x => PadNumbers(x.Trim()))
                : strSeats.OrderByDescending(x => PadNumbers(x.Trim()));

            // The output always uses the delimiter followed by one space, whatever spacing the
            // input had.
            return string.Join($"{delimiter} ", sortedSeats);
        }

        public static string CreateCompositeKey(this string id, string compositePrefix = "HM-")
        {
            // The result is the prefix and id joined directly, e.g. "42" becomes "HM-42".
            return $"{compositePrefix}{id}";
        }

        /// <summary>
        /// Pads all digits in a string with zeros enabling a string comparison to be numeric.
        /// </summary>
        /// <param name="input"></param>
        /// <param name="maxNumberOfDigits"></param>
        /// <returns></returns>
        private static string PadNumbers(string input, int maxNumberOfDigits = 10)
        {
            // Each run of digits is left-padded to ten characters, so "A2" becomes "A0000000002".
            // Runs already longer than ten digits are left as they are.
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(maxNumberOfDigits, '0'));
        }

        private static string GetQueryStringOperator(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return string.Empty;
            }

            // The check is for '?' anywhere in the URL, so a '?' after a '#' fragment also leads
            // to '&'.
            return url.Contains("?") ? "&" : "?";
        }
    }
}
