/*
 * Decides whether a showtime can still be sold by comparing its start time, plus a cutoff from app
 * settings, with the current local time; VR showtimes use their own cutoff setting.
 */
using System;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;

namespace Lanrovo.Mobile.Forms.Extensions
{
    public static class ShowtimeExtensions
    {
        public static bool IsSellable(this BasicShowtime showtime)
        {
            var showtimeCutoffMinutes = 0;
            
            if (showtime.IsVR)
            {
                showtimeCutoffMinutes = MobileApp.Instance.Settings.VRShowtimeCutoffMinutes;
            }
            else
            {
                showtimeCutoffMinutes = MobileApp.Instance.Settings.ShowtimeCutoffMinutes;
            }
            
            // For example, with a 10-minute cutoff and a 7:00 start, the showtime stays sellable
            // until now reaches 7:11, because one extra minute is added to the cutoff.
            return showtime.StartTime.AddMinutes(showtimeCutoffMinutes + 1) > DateTime.Now;
        }
    }
}
