using System.Runtime.CompilerServices;
namespace Lanrovo.Mobile.Forms.Services {
    /// <summary>
    /// Service to open the App Store.
    /// </summary>
    public interface IAppStoreDirector {
        /// <summary>
        /// Takes the user to the Mobile Lanrovo app on the Apple App Store or Google Play.
        /// </summary>
        void GoToAppStore();
    }
}
