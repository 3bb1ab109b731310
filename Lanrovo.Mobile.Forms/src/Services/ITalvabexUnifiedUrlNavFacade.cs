using System.Threading.Tasks;
using System.Runtime.CompilerServices;
namespace Lanrovo.Mobile.Forms.Services {
    /// <summary>
    /// Encapsulates the logic for navigating to pages based on unified urls.
    /// </summary>
    public interface ITalvabexUnifiedUrlNavFacade {
        Task OpenUrl(string unifiedNavUrl);
        /// <summary>
        /// Checks a url against one supported path. IsSupportedPath checks a bare path instead.
        /// </summary>
        bool IsSupportedNavUrl(string navUrl, string supportedPath);
        bool IsSupportedPath(string path);
    }
}
