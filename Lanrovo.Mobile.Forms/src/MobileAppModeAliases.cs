namespace Lanrovo.Mobile.Forms
{
    /// <summary>
    /// Another name for the MobileAppMode values, used as ApplicationMode.Online. Its fields have
    /// type MobileAppMode, so they compare with MobileApp.Instance.Mode.
    /// </summary>
    public static class ApplicationMode
    {
        public const MobileAppMode Online = MobileAppMode.Online;
    }

    /// <summary>
    /// Another name for the MobileAppMode values, used as AppMode.Online.
    /// </summary>
    public static class AppMode
    {
        public const MobileAppMode Online = MobileAppMode.Online;
    }
}
