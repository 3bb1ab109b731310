// Stand-in for the FFImageLoading.Forms package (not served here): reads CachedImage.CacheDuration from XAML text.
using System;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FFImageLoading.Forms
{
    /// <summary>
    /// Turns the XAML text of CacheDuration into a TimeSpan. TimeSpan's own format applies, in
    /// which a lone number counts days: "30" and "30.00:00:00" both give 30 days.
    /// </summary>
    [TypeConversion(typeof(TimeSpan?))]
    public class CacheDurationTypeConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return null;

            return TimeSpan.Parse(value.Trim(), CultureInfo.InvariantCulture);
        }
    }
}
