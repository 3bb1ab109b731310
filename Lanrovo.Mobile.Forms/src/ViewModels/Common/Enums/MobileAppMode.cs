namespace Lanrovo.Mobile.Forms.ViewModels.Common.Enums
{
    /// <summary>
    /// Names for the values of Lanrovo.Mobile.Forms.MobileAppMode, so that
    /// Common.Enums.MobileAppMode.Online compares with MobileApp.Instance.Mode. A class, not an
    /// enum: == between two enum types does not compile.
    /// </summary>
    public static class MobileAppMode
    {
        public const global::Lanrovo.Mobile.Forms.MobileAppMode Online = global::Lanrovo.Mobile.Forms.MobileAppMode.Online;
        public const global::Lanrovo.Mobile.Forms.MobileAppMode Offline = global::Lanrovo.Mobile.Forms.MobileAppMode.Offline;
    }
}
