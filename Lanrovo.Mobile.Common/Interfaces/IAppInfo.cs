using Lanrovo.Framework.Enums.Mobile;

namespace Lanrovo.Mobile.Common.Interfaces
{
    /// <summary>
    /// What the platform head knows of the installed app and the device.
    /// </summary>
    public interface IAppInfo
    {
        string AppVersion { get; }
        string AppVersionDisplay { get; }
        string OsVersion { get; }
        Platform Platform { get; }
    }
}
