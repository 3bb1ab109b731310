using System;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// Request for the ticket prices of one showtime; CustomerId is -1 for a guest.
    /// </summary>
    public class TicketPricesRequest
    {
        public int TheaterId { get; set; }

        public int MovieId { get; set; }

        public int ShowtimeId { get; set; }

        public DateTime Showdate { get; set; }

        public string PrintTypeName { get; set; }

        public int CustomerId { get; set; }
    }
}
