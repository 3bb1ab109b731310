/*
 * Context an MFA check runs in: enrollment, device-only verification, or account change.
 */
namespace Lanrovo.Mobile.Forms.Enums {
    public enum MFAVerifyMode {
        DuringEnrollment,
        DeviceOnlyVerify,
        AccountInfoChange
    }
}
