/*
 * Named constants holding the action labels passed with analytics events, one public static string
 * each. The string value, not the field name, is the label, and the two often differ in wording:
 * NoInternet holds "No Internet Detected" and ShowTimeReceived holds "Received ShowTime tapped".
 */
namespace Lanrovo.Mobile.Forms.Services
{
    public static class AnalyticsActions
    {
        public static string PurchaseTickets = "Purchase Tickets";
        public static string TheaterInfoExpanded = "Theater Info Expanded";
        public static string ThemeLoaded = "Theme Loaded";
        public static string ThemeChanged = "Theme Changed To";
        public static string Offline = "Offline";
        public static string Reconnected = "Reconnected";
        public static string TicketSelector = "Ticket Selector";
        public static string Concession = "Concession";
        public static string ShoppingCart = "Shopping Cart";
        public static string GoNowItemTapped = "Go Now Item Tapped";
        public static string GoNowItemLongPressed = "Go Now Item Long Pressed";
        public static string NoInternet = "No Internet Detected";
        /// <summary>
        /// The share labels end in lowercase "tapped" while the Home Location labels below end in
        /// "Tapped". Any comparison against these values has to use the exact text, letter case
        /// included.
        /// </summary>
        public static string ShareShowtimesTapped = "Share ShowTime CTA tapped";
        public static string ShowTimeShared = "ShowTime Shared";
        public static string ShowTimeReceived = "Received ShowTime tapped";
        public static string HomeLocationDisplayGeoTapped = "Home Location Display GeoLocaton Tapped";
        public static string HomeLocationDisplayZipTapped = "Home Location Display ZIPCode Tapped";
        public static string HomeLocationDisplayChangeTapped = "Home Location Display Change Tapped";
        public static string HomeLocationGoToTheaterTapped = "Home Location Display Theater Tapped";
        public static string SIATBrowseMoviesTapped = "SIAT Browse Movies Tapped";
        public static string ClickedEvent = "clicked";
    }
}
