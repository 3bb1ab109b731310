/*
 * Formats a date as an unpadded month-day-year string for use in request paths.
 */
using System;

namespace Lanrovo.Web.Umbraco.Mobile.ApiClients.Extensions
{
    public static class DateTimeExtensions
    {
        public static string ToUrlString(this DateTime input)
        {
            return input.ToString("M-d-yyyy");
        }
    }
}
