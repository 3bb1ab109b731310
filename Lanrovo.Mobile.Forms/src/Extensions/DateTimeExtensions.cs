/*
 * Turns DateTime values into display strings for showtimes and dates, and also gives an
 * epoch-millisecond conversion and a weekend or weekday label. FormatShowtime and
 * FormatShowtimeDate treat times before 6 a.m. as belonging to the previous day's schedule.
 * Missing dates, either MinValue or null, render as "--". Most results depend on the current
 * culture and on the device clock through DateTime.Today or DateTime.Now.
 */
using System;

namespace Lanrovo.Mobile.Forms.Extensions
{
    public static class DateTimeExtensions
    {
        private const string NO_DATE_TEXT = "--";

        // This is the number of milliseconds that have elapsed
        // since 1970/01/01 (according to UTCAKAGMT). 
        public static long ToEpoch(this DateTime dateTime)
        {
            // ToUniversalTime treats a value of Unspecified kind as local, so the input's Kind
            // decides whether an offset is applied.
            var dateTimeValue = dateTime.ToUniversalTime();
            var dateTimeEpoch = new DateTime(1970, 1, 1);
            // The cast truncates fractional milliseconds; for example, 1970-01-01 00:00:01.9 UTC
            // gives 1900 and 00:00:01.0009 gives 1000.
            var ms = (long)dateTimeValue.Subtract(dateTimeEpoch).TotalMilliseconds;
            return ms;
        }

        public static string FormatShowtime(this DateTime showtime)
        {
            string displayTime = $"{showtime.ToString("MMM d, yyyy")} at {showtime.ToString("t")}";
            // An early-morning time shows the previous day's date; for example, a 1:30 a.m.
            // Saturday showtime reads as Friday's date at 1:30 am. The "Today" label is never used
            // in this branch.
            if (showtime.Hour < 6)
            {
                showtime = showtime.AddDays(-1);
                displayTime = $"{showtime.ToString("MMM d, yyyy")} at {showtime.ToString("t")}";
            }
            else if (showtime.Date == DateTime.Today.Date)
            {
                displayTime = $"Today at {showtime.ToString("t")}";
            }
            // The replacement only takes effect when the culture's "t" pattern produces " AM" or "
            // PM" designators.
            displayTime = displayTime.Replace(" PM", " pm").Replace(" AM", " am");

            return displayTime;
        }
        
        public static string FormatShowtimeDate(this DateTime showtime)
        {
            string displayTime = $"{showtime.DayOfWeek}, {showtime.ToString("M")}";
            if (showtime.Hour < 6)
            {
                showtime = showtime.AddDays(-1);
                // DayOfWeek's enum name is culture-independent, so this gives a label such as
                // "Friday Night" followed by the culture's month and day.
                displayTime = $"{showtime.DayOfWeek} Night, {showtime.ToString("M")}";
            }
            else if (showtime.Date == DateTime.Today.Date)
            {
                displayTime = $"Today, {showtime.ToString("M")}";
            }

            return displayTime;
        }

        public static string DateFormatted(this DateTime dateTime)
        {
            if (dateTime.Date == DateTime.Today)
            {
                return "Today";
            }
            else
            {
                return $"{dateTime:dddd}, {dateTime:MMMM dd}";
            }
        }

        public static string FormatShowDateLong(this DateTime showtime)
        {
            if (showtime == DateTime.MinValue)
            {
                return NO_DATE_TEXT;
            }

            var displayDateTime = showtime;
            // The AM/PM designator is lowercased separately because the formats below use "h:mm"
            // without "tt".
            var displayTT = displayDateTime.ToString("tt").ToLowerInvariant();

            if (displayDateTime.Date == DateTime.Today)
            {
                return $"Today at {displayDateTime:h:mm} {displayTT}";
            }

            return $"{displayDateTime:dddd}, {displayDateTime:MMMM dd} at {displayDateTime:h:mm} {displayTT}";
        }

        public static string FormatShowtimeTime(this DateTime showtime)
        {
            return $"{showtime.ToString("t")}".Replace(" PM", " pm").Replace(" AM", " am");
        }

        public static bool IsLateNightWindow(this DateTime date)
        {
            var isLateNight = false;

            var lateNightStart = new TimeSpan(00, 00, 00);
            var lateNightEnd = new TimeSpan(05, 59, 59);

            // The result comes from the device's current time of day, not from the receiver,
            // checked against 00:00:00 through 05:59:59 inclusive.
            var currentTime = DateTime.Now.TimeOfDay;

            if (currentTime >= lateNightStart && currentTime <= lateNightEnd)
            {
                isLateNight = true;
            }

            return isLateNight;
        }

        public static string FormatDate(this DateTime? date)
        {
            if (date == null)
            {
                return NO_DATE_TEXT;
            }
            // A non-null value is handed to the non-nullable overload, which also maps MinValue to
            // "--".
            return date.Value.FormatDate();
        }

        public static string FormatDate(this DateTime date)
        {
            if (date > DateTime.MinValue)
            {
                return date.ToString("MMMM d, yyyy");
            }
            return NO_DATE_TEXT;
        }

        public static string FormatForIterable(this DateTime date)
        {
            // HH is the 24-hour clock, and zzz appends the local offset as hours and minutes, such
            // as -05:00.
            return date.ToString("yyyy-MM-dd HH:mm:ss zzz");
        }

        public static string FormatIso8601Utc(this DateTime date)
        {
            // The value is not converted, so the trailing Z is only accurate when the caller
            // passes a UTC time.
            return date.ToString("yyyy-MM-ddTHH:mm:ss.fffZ", System.Globalization.CultureInfo.InvariantCulture);
        }

        public static string MovieDayTypeText(this DateTime date)
        {
            switch (date.DayOfWeek)
            {
                // Friday counts as part of the weekend along with Saturday and Sunday.
                case DayOfWeek.Friday:
                case DayOfWeek.Saturday:
                case DayOfWeek.Sunday:
                    return "Weekend";
                default:
                    return "WeekDay";
            }
        }
    }
}
