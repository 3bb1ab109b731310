using System.Collections.Generic;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// The showtimes of one movie at one theater in one print type; lists start empty.
    /// </summary>
    public class ShowtimesByPrintType
    {
        public ShowtimesByPrintType()
        {
            PrintAttributes = new List<PrintAttribute>();
            AccessibilityAttributes = new List<AccessibilityAttribute>();
            Showtimes = new List<BasicShowtime>();
        }

        public string PrintTypeName { get; set; }

        /// <summary>
        /// Reserved-seating text shown after the print type name; empty when seating is not reserved.
        /// </summary>
        public string ReservedSeatingDisplay { get; set; }

        public List<PrintAttribute> PrintAttributes { get; set; }

        /// <summary>
        /// When set, shown in place of the individual print attributes.
        /// </summary>
        public string PrintAttributesText { get; set; }

        public List<AccessibilityAttribute> AccessibilityAttributes { get; set; }

        public List<BasicShowtime> Showtimes { get; set; }

        /// <summary>
        /// ReservedSeatingDisplay, or an empty string (never null) when there is none.
        /// </summary>
        public string GetReservedSeatingDisplayString()
        {
            return string.IsNullOrWhiteSpace(ReservedSeatingDisplay) ? string.Empty : ReservedSeatingDisplay;
        }
    }
}
