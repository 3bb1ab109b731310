/*
 * Holds the fixed action names "Share" and "Ignore" as strings.
 */
namespace Lanrovo.Mobile.Forms.Constants
{
    public static class TalvabexActions
    {
        public static string Share => "Share";

        public static string Ignore => "Ignore";
    }
}
