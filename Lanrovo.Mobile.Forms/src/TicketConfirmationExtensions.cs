/*
 * Flattens ticket confirmations into one showtime list, newest first, and maps a showtime back to
 * its confirmation.
 */
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Newtonsoft.Json;
using System.Collections.Generic;


namespace Lanrovo.Mobile.Forms
{
    public static class TicketConfirmationExtensions
    {
        public static List<ConfirmationShowtime> ToShowtimes(this List<TicketConfirmation> confirmations)
        {
            List<ConfirmationShowtime> showtimes = new List<ConfirmationShowtime>();
            foreach (var confirmation in confirmations)
            {
                showtimes.AddRange(confirmation.Showtimes);
            }

            // Negating CompareTo reverses the order, so later StartTime values sort first;
            // List.Sort is not stable.
            showtimes.Sort((x, y) => (-1) * x.StartTime.CompareTo(y.StartTime));

            return showtimes;
        }

        public static TicketConfirmation SelectTicketConfirmation(this ConfirmationShowtime showtime, List<TicketConfirmation> confirmations)
        {
            // Returns null when no confirmation's Showtimes contains this instance.
            return confirmations.Find(x => x.Showtimes.Contains(showtime));
        }
    }
}
