namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// A showtime together with its movie and print type, for one row of a theater's showtimes.
    /// </summary>
    public class Showtime : BasicShowtime
    {
        public int MovieId { get; set; }

        public string PrintTypeName { get; set; }

        /// <summary>
        /// Reserved-seating text shown after the print type name; empty when seating is not reserved.
        /// </summary>
        public string ReservedSeatingDisplay { get; set; }

        /// <summary>
        /// ReservedSeatingDisplay, or an empty string (never null) when there is none.
        /// </summary>
        public string GetReservedSeatingDisplayString()
        {
            return string.IsNullOrWhiteSpace(ReservedSeatingDisplay) ? string.Empty : ReservedSeatingDisplay;
        }
    }
}
