using System.Runtime.CompilerServices;
namespace Lanrovo.Mobile.Forms.Services {
    public interface IProgressIndicator {
        /// <summary>
        /// Displays a progress indicator indicating a task is in progress
        /// </summary>
        void Show();

        void Show(string message);

        /// <summary>
        /// ShowToast is separate from the modal Show overloads. Dismiss is documented for the modal
        /// indicator.
        /// </summary>
        void ShowToast(string message);

        /// <summary>
        /// Dismisses the modal progress indicator
        /// </summary>
        void Dismiss();
    }
}
