using System.Runtime.CompilerServices;
namespace Lanrovo.Mobile.Forms.Services {
    /// <summary>
    /// Positive is zero, so an uninitialized response reads as Positive, not Neutral.
    /// </summary>
    public enum ConfirmThreeButtonsResponse {
        /// <summary>
        /// The positive option
        /// </summary>
        Positive,

        /// <summary>
        /// The negative option
        /// </summary>
        Negative,

        /// <summary>
        /// The neutral option.
        /// </summary>
        Neutral
    }
}
