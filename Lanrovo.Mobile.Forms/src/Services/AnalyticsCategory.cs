/*
 * Category names for analytics events, each a public static string whose text is identical to its
 * field name.
 */
namespace Lanrovo.Mobile.Forms.Services
{
    public static class AnalyticsCategory
    {
        public static string Purchase = "Purchase";
        public static string Theater = "Theater";
        public static string Theme = "Theme";
        public static string OfflineMode = "OfflineMode";
        public static string Share = "Share";
        public static string PurchaseSIAT = "PurchaseSIAT";
        public static string ChangeSeat = "ChangeSeat";
    }
}
