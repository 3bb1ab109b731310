/*
 * Channel for multi-factor verification: Email, value 0 and the default, or SMS.
 */
namespace Lanrovo.Mobile.Forms.Enums {
    public enum MFAVerifyMethod {
        Email,
        SMS
    }
}
