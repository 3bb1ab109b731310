/*
 * Splits loyalty rewards into two groups, Featured and Redeemed.
 */
namespace Lanrovo.Mobile.Forms.Enums {
    public enum LoyaltyRewardType {
        Featured,
        Redeemed
    }
}
