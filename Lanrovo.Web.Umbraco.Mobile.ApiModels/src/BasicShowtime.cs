/*
 * Showtime summary with id, start, seating configuration, status, seat counts and a VR flag;
 * nothing here keeps SeatsAvailable within TotalSeats, and LinkedShowtimeId is 0 unless set.
 */
using Lanrovo.Framework.Enums.Showtime;
using System;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    public class BasicShowtime
    {
        public int Id { get; set; }

        public DateTime StartTime { get; set; }

        public int SeatingConfigId { get; set; }

        public StatusType Status { get; set; }

        public int SeatsAvailable { get; set; }

        public int TotalSeats { get; set; }

        public int LinkedShowtimeId { get; set; }

        public bool IsVR { get; set; }
    }
}
