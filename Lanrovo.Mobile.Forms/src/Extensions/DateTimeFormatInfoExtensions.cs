/*
 * Builds the lists behind date pickers and calendar month selectors. Month names come from format
 * info, day numbers from DateTime.DaysInMonth, and years count forward from the current year.
 * GetCalendarMonths wraps each month in a CalendarMonthModel that carries its number, full name,
 * abbreviated name and display type.
 */
using Lanrovo.Mobile.Forms.ViewModels.Common;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Lanrovo.Mobile.Forms.Extensions
{
    public static class DateTimeFormatInfoExtensions
    {
        public static List<string> GetAbbreviatedMonthNames(this DateTimeFormatInfo dateTimeFormatInfo)
        {
            var monthList = new List<string>(12);

            for (int i = 0; i < 12; i++)
            {
                // Each abbreviation is the first three characters of the full month name, so a
                // culture whose month name is shorter than three characters makes Substring throw.
                monthList.Add(dateTimeFormatInfo.GetMonthName(i + 1).Substring(0, 3));
            }

            return monthList;
        }

        public static List<string> GetDaysForMonth(this DateTimeFormatInfo dateTimeFormatInfo, int month, int year)
        {
            // For example, month 2 in year 2024 yields "1" through "29"; a month outside 1–12
            // makes DaysInMonth throw.
            var days = DateTime.DaysInMonth(year, month);
            var dayList = new List<string>();
            for (int i = 1; i <= days; i++)
            {
                dayList.Add(i.ToString());
            }

            return dayList;
        }

        public static List<string> GetListOfYears(this DateTimeFormatInfo dateTimeFormatInfo, int numberOfYears)
        {
            var yearList = new List<string>();

            for (int i = 0; i < numberOfYears; i++)
            {
                // For example, numberOfYears 3 gives the current year and the next two, and zero
                // or a negative count gives an empty list.
                yearList.Add((DateTime.Now.Year + i).ToString());
            }

            return yearList;
        }

        public static List<CalendarMonthModel> GetCalendarMonths(this DateTimeFormatInfo dateTimeFormatInfo, MonthDisplayType monthDisplayType)
        {
            var monthList = new List<CalendarMonthModel>();

            // This reads CurrentInfo rather than the receiver. MonthNames holds 13 entries, and
            // the last one is empty for 12-month calendars.
            foreach (var month in DateTimeFormatInfo.CurrentInfo.MonthNames)
            {
                //empty string signifies end of collection
                if (string.IsNullOrWhiteSpace(month))
                {
                    continue;
                }

                // The month number is the name's index plus one, so January becomes 1; IndexOf
                // returns the first match, so two identical names would share a number.
                monthList.Add(new CalendarMonthModel(Array.IndexOf(DateTimeFormatInfo.CurrentInfo.MonthNames, month) + 1, month, DateTimeFormatInfo.CurrentInfo.GetAbbreviatedMonthName(Array.IndexOf(DateTimeFormatInfo.CurrentInfo.MonthNames, month) + 1), monthDisplayType));
            }

            return monthList;
        }
    }
}
