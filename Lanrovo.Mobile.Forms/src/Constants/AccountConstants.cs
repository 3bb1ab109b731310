/*
 * Shared account constants: a fallback birth year and uppercase, space-free card-brand name
 * strings.
 */
using System.Runtime.CompilerServices;
namespace Lanrovo.Mobile.Forms.Constants {
    public static class AccountConstants {
        public const int DefaultBirthYear = 1904;
        public const string Visa = "VISA";
        public const string AmericanExpress = "AMERICANEXPRESS";
        public const string Master = "MASTERCARD";
        public const string Discover = "DISCOVER";
    }
}
