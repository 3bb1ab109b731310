using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
namespace Lanrovo.Mobile.Forms.Services {
    /// <summary>
    /// Video Service
    /// </summary>
    public interface ITalvabexVideoService {
        /// <summary>
        /// Plays Trailer
        /// </summary>
        /// <param name="trailer">Trailer</param>
        /// <returns>Task</returns>
        Task PlayTrailer(Trailer trailer);

        /// <summary>
        /// Plays Video
        /// </summary>
        /// <param name="url">Video url</param>
        /// <returns>Task</returns>
        Task PlayVideo(string url);

        /// <summary>
        /// Is Video
        /// </summary>
        /// <param name="url">Video url</param>
        /// <returns>True if url is video, false otherwise</returns>
        bool IsVideo(string url);
    }
}
