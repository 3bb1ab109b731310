using Autofac;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Rg.Plugins.Popup.Services;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    /// <summary>
    /// Represents a view model for the movie information popup dialog.
    /// </summary>
    public class MovieInfoPopupViewModel : TalvabexViewModel
    {
        /// <summary>
        /// The movie detail parameters.
        /// </summary>
        private MovieDetailViewModel.Parameters _movieDetailParameters;

        /// <summary>
        /// The watch list active image.
        /// </summary>
        private FileImageSource _watchListActiveImage;

        /// <summary>
        /// The watch list in active image.
        /// </summary>
        private FileImageSource _watchListInActiveImage;

        /// <summary>
        /// Gets the movie meta.
        /// </summary>
        public MovieMetaData MovieMeta { get; private set; }

        /// <summary>
        /// Gets the run time.
        /// </summary>
        public string RunTime
        {
            get
            {
                // RunTime is in minutes. For example, 135 gives "2 hr 15 min".
                TimeSpan runtime = TimeSpan.FromMinutes(MovieMeta.RunTime);

                return $"{(int)runtime.Hours} hr {(int)runtime.Minutes} min";
            }
        }

        /// <summary>
        /// Gets the mpaa rating.
        /// </summary>
        public string MpaaRating
        {
            get
            {
                return MovieMeta.MpaaRating;
            }
        }

        /// <summary>
        /// Gets the CTA text.
        /// </summary>
        public string CTA_Text
        {
            get
            {
                // Falls back to "Learn More" when the CMS text is null or empty.
                return string.IsNullOrEmpty(MovieMeta.CTATextForWatchList) ? "Learn More" : MovieMeta.CTATextForWatchList;
            }
        }

        /// <summary>
        /// Gets the watch list icon.
        /// </summary>
        public FileImageSource WatchListIcon
        {
            get
            {
                // The icon is worked out from the account's watch-list state on every read. The
                // view only sees a change when WatchListIcon is raised, as the toggle handler
                // does.
                if (!Account.Instance.IsMovieInWatchList(MovieMeta.LanrovoId))
                {
                    return _watchListInActiveImage;
                }
                else
                {
                    return _watchListActiveImage;
                }
            }
        }

        /// <summary>
        /// Gets the movie still.
        /// </summary>
        public string MovieStill
        {
            get
            {
                // A null or empty still URL is replaced by the app's placeholder image.
                return string.IsNullOrEmpty(MovieMeta.PrimaryMovieStill) ? App.Current.NamedResources.movieStillPlaceholder : MovieMeta.PrimaryMovieStill;
            }
        }

        /// <summary>
        /// Gets a value indicating whether to show trailer overlay.
        /// </summary>
        public bool ShowTrailerOverlay => !string.IsNullOrWhiteSpace(MovieMeta?.PrimaryTrailer?.Url);

        /// <summary>
        /// Initializes a new instance of the <see cref="MovieInfoPopupViewModel" /> class.
        /// </summary>
        /// <param name="scope">The scope of dependency injection container.</param>
        /// <param name="movieMetaData">The movie meta data.</param>
        /// <param name="movieDetailParameters">The movie details parameters.</param>
        public MovieInfoPopupViewModel(ILifetimeScope scope, MovieMetaData movieMetaData, MovieDetailViewModel.Parameters movieDetailParameters)
            : base(scope)
        {
            this.MovieMeta = movieMetaData;

            _movieDetailParameters = movieDetailParameters;

            CTA_TappedCommand = SetupAsyncCommand(CTA_TappedHandler, true, false, CommandCoordinatorScope.ViewModel);
            ToggleWatchListCommand = SetupAsyncCommand(ToggleWatchListHandler, true, false, CommandCoordinatorScope.ViewModel);
            PlayTrailerCommand = SetupAsyncCommand(PlayTrailerHandler, false, false, CommandCoordinatorScope.ViewModel);

            // Both image sources are built once here, so each read of WatchListIcon returns one of
            // these two instances.
            _watchListActiveImage = new FileImageSource 
            { 
                File = App.Current.NamedResources.watchListActiveImage 
            };

            _watchListInActiveImage = new FileImageSource 
            {
                File = App.Current.NamedResources.watchListDisabledImage
            };

            // The screen view is recorded once per popup instance, when it is constructed.
            Analytics.MeasureScreen(AnalyticsScreenNames.MovieInfoPopup);

            AutoTrackTealiumPageView = true;
        }

        /// <summary>
        /// Gets the CTA tapped command.
        /// </summary>
        public ICommand CTA_TappedCommand { get; protected set; }

        /// <summary>
        /// The CTA tapped task.
        /// </summary>
        /// <returns>The task.</returns>
        private async Task CTA_TappedHandler()
        {
            // The popup is closed first, so the detail page does not open underneath it.
            await PopupNavigation.Instance.PopAsync();

            await Navigate<MovieDetailViewModel, MovieDetailViewModel.Parameters>(_movieDetailParameters, true);
        }

        /// <summary>
        /// Gets the toggle watch list command.
        /// </summary>
        public ICommand ToggleWatchListCommand { get; protected set; }

        /// <summary>
        /// The toggle watch list task.
        /// </summary>
        /// <returns>The task.</returns>
        private async Task ToggleWatchListHandler()
        {
            // A signed-out user is not shown an error. The popup closes and the sign-in page opens
            // instead.
            if (Account.Instance.IsLoggedIn)
            {
                // Whether to add or remove depends on the locally known watch-list state. The
                // awaited result only reports whether the account call succeeded.
                if (!Account.Instance.IsMovieInWatchList(MovieMeta.LanrovoId))
                {
                    if (await Account.Instance.AddMovieToWatchListAsync(MovieMeta.LanrovoId))
                    {
                        ShowPopToast("Added to your watch list", 2000);
                    }
                    else
                    {
                        ShowAlert("Add Error", "Unable to add movie to your watch list. Please check connection and try again.", "OK");
                    }

                }
                else
                {
                    if (await Account.Instance.RemoveMovieFromWatchListAsync(MovieMeta.LanrovoId))
                    {
                        ShowPopToast("Removed from your watch list", 2000);
                    }
                    else
                    {
                        ShowAlert("Remove Error", "Unable to remove movie from your watch list. Please check connection and try again.", "OK");
                    }
                }
                
                // This is raised after success and after failure alike, so the icon always
                // re-reads the current watch-list state.
                RaisePropertyChanged("WatchListIcon");
            }
            else
            {
                await PopupNavigation.Instance.PopAsync();

                await Navigate<SignInViewModel>(true);
            }
        }

        /// <summary>
        /// Gets the play trailer command.
        /// </summary>
        public ICommand PlayTrailerCommand { get; protected set; }

        /// <summary>
        /// The play trailer task.
        /// </summary>
        /// <returns>The task.</returns>
        private async Task PlayTrailerHandler()
        {
            // This check runs before the popup closes, so a tap with no trailer leaves the popup
            // open.
            if (string.IsNullOrWhiteSpace(MovieMeta?.PrimaryTrailer?.Url))
            {
                return;
            }

            await PopupNavigation.Instance.PopAsync();

            // By this point the popup is already closed. If no video service is registered,
            // nothing plays.
            if (Scope.TryResolve(out ITalvabexVideoService videoService))
            {
                await videoService.PlayTrailer(MovieMeta.PrimaryTrailer);
            }
        }
    }
}
