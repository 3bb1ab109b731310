using System.Runtime.CompilerServices;
namespace Lanrovo.Mobile.Forms.Services {
    /// <summary>
    /// Provides an interface for services to determine if a keyboard appears or disappears on the screen.
    /// Should be implemented based on each platform.
    /// </summary>
    public interface IKeyboardNotificationService {
        /// <summary>
        /// Starts the service, invokes the WillShowListener whenever the system will show the virtual keyboard.
        /// </summary>
        public abstract void StartNotifying();

        /// <summary>
        /// Stops the service, no more invokation of the WillShowListener.
        /// </summary>
        public abstract void StopNotifying();
    }
}
