using System;

namespace Lanrovo.Mobile.Forms
{
    public static class VersionStringExtensions
    {
        /// <summary>
        /// Compares two dotted version strings part by part as numbers, so "3.9" is older than
        /// "3.10". A missing part counts as 0 ("3.15" equals "3.15.0"), null or empty counts as
        /// 0.0.0, and a part is read from its leading digits ("0-beta" reads as 0). Returns -1, 0
        /// or 1, like CompareTo.
        /// </summary>
        public static int CompareAsVersion(this string a, string b)
        {
            var left = ParseVersionParts(a);
            var right = ParseVersionParts(b);
            var count = Math.Max(left.Length, right.Length);

            for (int i = 0; i < count; i++)
            {
                var x = i < left.Length ? left[i] : 0;
                var y = i < right.Length ? right[i] : 0;

                if (x != y)
                {
                    return x < y ? -1 : 1;
                }
            }

            return 0;
        }

        private static long[] ParseVersionParts(string version)
        {
            if (string.IsNullOrWhiteSpace(version))
            {
                return new long[0];
            }

            var parts = version.Trim().Split('.');
            var numbers = new long[parts.Length];

            for (int i = 0; i < parts.Length; i++)
            {
                var part = parts[i].Trim();
                var digits = 0;

                while (digits < part.Length && digits < 18 && part[digits] >= '0' && part[digits] <= '9')
                {
                    digits++;
                }

                numbers[i] = digits == 0 ? 0 : long.Parse(part.Substring(0, digits), System.Globalization.CultureInfo.InvariantCulture);
            }

            return numbers;
        }
    }
}
