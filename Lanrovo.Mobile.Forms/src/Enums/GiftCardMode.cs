using System.Runtime.CompilerServices;
namespace Lanrovo.Mobile.Forms.Enums {
    /// <summary>
    /// Gifting is explicitly zero, so an unset mode requires an Email/Phone recipient.
    /// </summary>
    public enum GiftCardMode {
        /// <summary>
        /// Regular gifting of gift card - requires Email/Phone.
        /// </summary>
        Gifting = 0,

        /// <summary>
        /// Do not select a recipient. Avoids requirement of an Email/Phone
        /// </summary>
        NoGifting
    }
}
