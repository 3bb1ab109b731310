/*
 * Contract to open the device settings and to request location when it is enabled.
 */
using System.Runtime.CompilerServices;
namespace Lanrovo.Mobile.Forms.Services {
    public interface ISettingsManager {
        void OpenSettings();
        void RequestLocationIfEnabled();
    }
}
