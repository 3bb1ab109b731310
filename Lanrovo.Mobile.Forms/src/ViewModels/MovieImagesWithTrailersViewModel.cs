using Autofac;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    /// <summary>
    /// Represents a view model for the movie images with trailers.
    /// </summary>
    public class MovieImagesWithTrailersViewModel : TalvabexViewModel
    {
        /// <summary>
        ///  Gets or sets the image url.
        /// </summary>
        public string ImageUrl { get; set; }

        /// <summary>
        /// Gets or sets the trailer.
        /// </summary>
        public Trailer Trailer { get; set; }

        /// <summary>
        /// Gets a value indicating whether to show trailer overlay.
        /// </summary>
        public bool ShowTrailerOverlay => !string.IsNullOrEmpty(Trailer.Url);

        /// <summary>
        /// Gets the accessibility text.
        /// </summary>
        public string AccessibilityText => ShowTrailerOverlay ? "Movie Trailer. Double tap to activate" : "Movie Image";

        /// <summary>
        /// Initializes a new instance of the <see cref="MovieImagesWithTrailersViewModel" /> class.
        /// </summary>
        /// <param name="scope">The scope of dependency injection container.</param>
        /// <param name="imageUrl">The image url.</param>
        /// <param name="trailer">The trailer.</param>
        public MovieImagesWithTrailersViewModel(ILifetimeScope scope, string imageUrl, Trailer trailer)
            : base(scope)
        {
            ImageUrl = imageUrl;
            Trailer = trailer;
        }

        /// <summary>
        /// Gets the video command.
        /// </summary>
        public ICommand VideoCommand => SetupAsyncCommand(PlayTrailer, true, true, CommandCoordinatorScope.ViewModel);

        /// <summary>
        /// Plays the trailer.
        /// </summary>
        /// <returns>The trailer task.</returns>
        private async Task PlayTrailer()
        {
            // The null-conditional lets a view model built with a null trailer return quietly
            // here. An empty URL also means there is nothing to play.
            if (string.IsNullOrEmpty(Trailer?.Url))
            {
                return;
            }

            // If no video service is registered in the scope, the tap does nothing instead of
            // throwing.
            if (Scope.TryResolve(out ITalvabexVideoService videoService))
            {
                await videoService.PlayTrailer(Trailer);
            }
        }
    }
}
