using Tealium;

namespace Lanrovo.Mobile.Forms.Services.Teal
{
    /// <summary>
    /// Holds the Tealium instance that TealiumService tracks through, once the settings allow it.
    /// </summary>
    public static class TealiumConfiguration
    {
        public static ITealium DefaultInstance { get; private set; }

        public static void Init()
        {
            if (MobileApp.Instance.Settings.EnableTealiumSDK && DefaultInstance == null)
            {
                DefaultInstance = new InMemoryTealium();
            }
        }
    }
}
