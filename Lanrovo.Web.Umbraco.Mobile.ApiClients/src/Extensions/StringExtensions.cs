/*
 * String helpers for building requests: Base64-to-hex conversion, lossy one-byte-per-character
 * encoding, URI escaping, and taking a string's tail.
 */
using System;
using System.Text;
using Newtonsoft.Json;

namespace Lanrovo.Web.Umbraco.Mobile.ApiClients.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// Decodes the Base64 input, then writes each byte as two lowercase hex digits, so "AQ8="
        /// (bytes 1 and 15) becomes "010f"; input that is not valid Base64 throws FormatException.
        /// </summary>
        public static string ConvertToHex(this string input)
        {
            byte[] bytes = Convert.FromBase64String(input);
            StringBuilder hexString = new StringBuilder();
            foreach (byte b in bytes)
                hexString.Append(b.ToString("x2"));
            return hexString.ToString();
        }

        /// <summary>
        /// The output has one byte per UTF-16 char, so its length equals s.Length and a surrogate
        /// pair becomes two '?' bytes.
        /// </summary>
        public static byte[] ToASCII(this string s)
        {
            byte[] ascii = new byte[s.Length];

            for (int i = 0; i < s.Length; i++)
            {
                var c = s[i];

                if (c <= 127)
                    ascii[i] = (byte)c;
                else  // Non-ascii
                    ascii[i] = (byte)'?';
            }
            return ascii;
        }

        public static string Escape(this string data)
        {
            return Uri.EscapeUriString(data);
        }

        /// <summary>
        /// Returns the last tailLength characters, e.g. "abcdef".Right(2) is "ef"; a tailLength at
        /// or beyond the string's length returns the string whole.
        /// </summary>
        public static string Right(this string source, int tailLength)
        {
            if (tailLength >= source.Length)
                return source;
            return source.Substring(source.Length - tailLength);
        }
    }
}
