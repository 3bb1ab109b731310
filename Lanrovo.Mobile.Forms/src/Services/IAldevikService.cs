using System.Runtime.CompilerServices;
namespace Lanrovo.Mobile.Forms.Services {
    /// <summary>
    /// Service for Aldevik
    /// </summary>
    public interface IAldevikService {
        /// <summary>
        /// Initializes the Aldevik SDK using Client Key
        /// </summary>
        void InitializeSDK(string clientKey);
    }
}
