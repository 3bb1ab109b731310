/*
 * Contract for playing a trailer from a URL string, with a separate method for YouTube video URLs.
 */
using System.Runtime.CompilerServices;
namespace Lanrovo.Mobile.Forms.Services {
    /// <summary>
    /// Trailer Service
    /// </summary>
    public interface ITrailerService {
        void Play(string trailerUrl);
        void PlayYouTubeVideo(string youTubeVideoUrl);
    }
}
