using System.Runtime.CompilerServices;
namespace Lanrovo.Mobile.Forms.Services {
    /// <summary>
    /// Provides the brightness of the device and can set the brightness
    /// </summary>
    public interface IDeviceBrightnessService {
        /// <summary>
        /// Gets 0..1 representing the device brightness
        /// </summary>
        /// <returns></returns>
        float GetBrightness();

        /// <summary>
        /// Stores the current 0..1 brightness so RestoreBrightness can bring it back. Call it
        /// before raising brightness, or the level to restore is lost.
        /// </summary>
        void CacheBrightness();

        /// <summary>
        /// Sets the current brightness of the device.  Value must be between 0..1
        /// </summary>
        /// <param name="brightness"></param>
        void SetBrightness(float brightness);

        /// <summary>
        /// Manages asynchronously setting the brightness of the device to the maximum value.
        /// </summary>
        void SetMaxBrightness();

        /// <summary>
        /// Restores the initial brightness of the device after the SetMaxBrightness logic has completed
        /// </summary>
        /// <returns></returns>
        void RestoreBrightness();
    }
}
