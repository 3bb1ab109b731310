using System.Threading.Tasks;
using System.Runtime.CompilerServices;
namespace Lanrovo.Mobile.Forms.Services {
    /// <summary>
    /// Service that helps to hide the on-screen keyboard.
    /// Built because it's not possible to tell when the on-screen keyboard completes hiding, which makes issues with animations.
    /// </summary>
    public interface ITalvabexKeyboardService {
        /// <summary>
        /// A postDelay of zero, the default, adds no wait after hiding before the task completes.
        /// </summary>
        Task HideKeyboard(int postDelay = 0);
    }
}
