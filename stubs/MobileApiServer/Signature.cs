// Part of the backend stand-in: checks the CMSTIME/CMSDATA signature the client puts on each request.
using System;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Lanrovo.MobileApiServer
{
    /// <summary>
    /// Recomputes the client's HMAC-SHA256 signature of method, resource, body and time with the
    /// shared salt, and accepts a request only when it matches and is at most 15 minutes old.
    /// </summary>
    internal static class Signature
    {
        private const string Salt = "YOUR_MOBILE_SALT";

        public static bool IsValid(string method, string resource, string body, string time, string data)
        {
            if (string.IsNullOrEmpty(time) || string.IsNullOrEmpty(data))
                return false;
            if (!DateTime.TryParseExact(time, "yyyyMMdd'T'HHmmss'Z'", CultureInfo.InvariantCulture,
                    DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out var sent)
                || Math.Abs((DateTime.UtcNow - sent).TotalMinutes) > 15)
                return false;

            var payload = Encode(method + "\n" + "Json" + "\n" + resource + "\n" + Encode(body, Salt) + "\n" + time, Salt);
            var key = Encode("cms1_request", Encode(time.Substring(0, 8), "CMS1" + Salt));
            var expected = string.Concat(Convert.FromBase64String(Encode("CMS" + time + "\n" + payload, key)).Select(b => b.ToString("x2")));
            return string.Equals(expected, data, StringComparison.Ordinal);
        }

        private static string Encode(string input, string key)
        {
            using var hmac = new HMACSHA256(Ascii(key));
            return Convert.ToBase64String(hmac.ComputeHash(Ascii(input)));
        }

        /// <summary>
        /// One byte per character, '?' above 127, as the client encodes.
        /// </summary>
        private static byte[] Ascii(string text) => text.Select(c => c <= 127 ? (byte)c : (byte)'?').ToArray();
    }
}
