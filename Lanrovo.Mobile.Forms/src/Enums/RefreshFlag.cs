/*
 * Reason for a refresh, where NotDefined is value 0 and therefore the default.
 */
namespace Lanrovo.Mobile.Forms.Enums {
    public enum RefreshFlag {
        NotDefined,
        ProfileEdited,
        PushNotificationSettingChanged
    }
}
