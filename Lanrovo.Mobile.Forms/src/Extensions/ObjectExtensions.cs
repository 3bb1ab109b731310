/*
 * Limits a comparable value to the range from min to max. For example, 15.Clamp(0, 10) returns 10
 * and -3 returns 0.
 */
using System;

namespace Lanrovo.Mobile.Forms.Extensions
{
    public static class ObjectExtensions
    {
        public static T Clamp<T>(this T val, T min, T max) where T : IComparable<T>
        {
            if (val.CompareTo(min) < 0) return min;
            if (val.CompareTo(max) > 0) return max;
            return val;
        }
    }
}
