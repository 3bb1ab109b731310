/*
 * Holds the lowercase attribute keys, and a few fixed values for some of them, sent as key/value
 * pairs to the Aldevik service. Constants ending in AttributeName are keys, and the constants that
 * follow a key are the values defined here for it.
 */
namespace Lanrovo.Mobile.Forms.Constants {
    public static class AldevikAttributeConstants {
        public const string EmailAttributeName = "email";
        public const string EmailSha256AttributeName = "emailsha256";
        public const string FirstNameAttributeName = "firstname";
        public const string LastNameAttributeName = "lastname";
        public const string ConfirmationRefAttributeName = "confirmationref";
        public const string AmountAttributeName = "amount";
        public const string TransactionIdAttributeName = "transactionid";
        public const string ZipCodeAttributeName = "zipcode";
        public const string ClientCustomerIdAttributeName = "clientcustomerid";

        /// <summary>
        /// Customer type takes one of the two values below, logged-in or guest.
        /// </summary>
        public const string CustomerTypeAttributeName = "customertype";
        public const string CustomerTypeLoggedInAttributeName = "loggedin";
        public const string CustomerTypeGuestAttributeName = "guest";

        public const string CurrencyAttributeName = "currency";
        public const string CurrencyAttributeUSDValue = "USD";

        public const string LanguageAttributeName = "language";
        public const string LanguageAttributeENValue = "EN";

        /// <summary>
        /// The key string is "transactiontype" although the constants say PurchaseType, and the
        /// combined value joins the tickets-only and concessions-only values with a pipe, so
        /// "Movie|SIAT" means both.
        /// </summary>
        public const string PurchaseTypeAttributeName = "transactiontype";
        public const string PurchaseTypeAttributeTicketsOnlyValue = "Movie";
        public const string PurchaseTypeAttributeTicketWithConcessionsValue = "Movie|SIAT";
        public const string PurchaseTypeAttributeConcessionsOnlyValue = "SIAT";

        /// <summary>
        /// Sandbox values are the text strings "true" and "false", not booleans.
        /// </summary>
        public const string SandboxAttributeName = "sandbox";
        public const string SandboxAttributeTrueValue = "true";
        public const string SandboxAttributeFalseValue = "false";

        /// <summary>
        /// This key uses an underscore, unlike every other key in the class.
        /// </summary>
        public const string MemberStatusTypeAttributeName = "member_status";
    }
}
