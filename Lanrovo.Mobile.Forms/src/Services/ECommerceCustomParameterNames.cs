using System.Runtime.CompilerServices;
namespace Lanrovo.Mobile.Forms.Services {
    /// <summary>
    /// Contains the custom analytics parameter names specific for the ecommerce schema
    /// </summary>
    public static class ECommerceCustomParameterNames {
        /// <summary>
        /// Custom parameter name for the show date
        /// </summary>
        public const string Showdate = "showdate";

        /// <summary>
        /// Custom parameter name for the show time
        /// </summary>
        public const string Showtime = "showtime";

        /// <summary>
        /// This key uses snake case with an underscore, unlike the single-word showdate and
        /// showtime keys above.
        /// </summary>
        public const string TransactionCategory = "transaction_category";
    }
}
