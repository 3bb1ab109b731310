/*
 * Loads the featured-movies row and the commands for its movie cards. LoadData fetches movies from
 * the theater endpoint when a theater is set, and from the general mobile endpoint otherwise. When
 * recommendation handlers have been registered, LoadData waits a bounded time for the engine's
 * callbacks, then moves recommended and trending titles to the front and flags them. The finished
 * list is published on the main thread. PreLoadRecommendedMoviesData and PreLoadTrendingMoviesData
 * should run before LoadData, because their start time is counted against the wait budget. Stop
 * clears the engine's handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using CommunityToolkit.Mvvm.Input;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Lanrovo.Mobile.Forms.Enums;
using Lanrovo.Mobile.Forms.Views;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public partial class FeaturedMoviesViewModel : TalvabexViewModel, ITalvabexViewModel<FeaturedMoviesViewModel.Parameters>
    {
        #region Model Properties

        /// <summary>
        /// When null, LoadData calls the general mobile endpoint instead of the theater one; a
        /// single tap also passes this value to the detail page.
        /// </summary>
        public BasicTheater Theater { get; set; }

        private List<BasicMovie> _movies;

        #endregion

        #region View Properties

        /// <summary>
        /// The list is replaced as a whole rather than edited in place, so SetProperty raises a
        /// change notification; SingleTapHandler reads it to find the tapped card's position.
        /// </summary>
        public List<BasicMovie> Movies
        {
            get => _movies;
            set => SetProperty(ref _movies, value);
        }

        private bool _showFeaturedMovies;
        /// <summary>
        /// Set false at the start of every load and on failure; set true only when a load returns a
        /// non-empty list.
        /// </summary>
        public bool ShowFeaturedMovies
        {
            get => _showFeaturedMovies;
            set => SetProperty(ref _showFeaturedMovies, value);
        }

        private bool _showFeaturedMoviesTitle;
        /// <summary>
        /// Unlike ShowFeaturedMovies, this is set true on a handled failure, so the title stays
        /// visible above the try-again area.
        /// </summary>
        public bool ShowFeaturedMoviesTitle
        {
            get => _showFeaturedMoviesTitle;
            set => SetProperty(ref _showFeaturedMoviesTitle, value);
        }

        #endregion

        #region Recommendation Engine

        /// <summary>
        /// Read from settings on every access. The engine itself is only resolved if this was true
        /// when the constructor ran, which is why the PreLoad methods also check the engine for
        /// null.
        /// </summary>
        private bool _recommendationEngineEnabled => MobileApp.Instance.Settings.EnableRecommendationEngine;
        private IRecommendationEngine _recommendationEngine;
        /// <summary>
        /// Holds the latest list the handler delivered. It starts empty so
        /// IntegrateRecommendedMovies can copy it even if the callback never fired.
        /// </summary>
        private List<RecommendedMovieItem> _recommendedMovies;
        private List<RecommendedMovieItem> _trendingMovies;
        /// <summary>
        /// A budget counted from the moment the request was issued, not from when waiting begins;
        /// see WaitForRecommendedMovies.
        /// </summary>
        private int _movieRecommendationsTimeoutMilliseconds;
        private int _trendingMoviesTimeoutMilliseconds;
        /// <summary>
        /// Reset to false when a request is issued and set true by the handler; the wait loop polls
        /// it.
        /// </summary>
        private bool _hasRecommendedMoviesCallbackFired = false;
        private bool _hasTrendingMoviesCallbackFired = false;
        private DateTime _recommendationRequestStartTime;
        private DateTime _trendingMoviesRequestStartTime;
        /// <summary>
        /// Ensures the handler is registered only once per instance; it also decides whether
        /// LoadData integrates recommendations at all.
        /// </summary>
        private bool _hasRegisteredForRecommendations = false;
        private bool _hasRegisteredForTrendingMovies = false;
        /// <summary>
        /// Armed by the PreLoad call and cleared by the wait, so each preload permits one wait. A
        /// LoadData without a fresh preload skips waiting but still integrates the last list
        /// received.
        /// </summary>
        private bool _shouldWaitForRecommendations = false;
        private bool _shouldWaitForTrendingMovies = false;

        #endregion
        /// <summary>
        /// A null tryAgainCommand makes LoadData rethrow failures instead of showing the try-again
        /// state.
        /// </summary>
        public FeaturedMoviesViewModel(ILifetimeScope scope, BasicTheater theater, ICommand tryAgainCommand, bool showVerboseTryAgainText) : base(scope)
        {
            Theater = theater;
            TryAgainCommand = tryAgainCommand;

            Movies = new List<BasicMovie>();

            // The verbose variant adds a header and uses a longer help text; otherwise the short
            // message becomes the help text.
            if (showVerboseTryAgainText)
            {
                TryAgainHeaderText = "Unable to download featured movies";
                TryAgainHelpText = "Make sure you have a valid connection. Pull to refresh or tap Try Again";
            }
            else
            {
                TryAgainHelpText = "Unable to download featured movies";
            }

            LongPressedCommand = SetupAsyncCommand<BasicMovie>(LongPressedHandler, true);
            SingleTapCommand = SetupAsyncCommand<BasicMovie>(SingleTapHandler, false);
            
            // When the setting is off, the engine and its lists stay null, and both PreLoad
            // methods do nothing.
            if (_recommendationEngineEnabled)
            {
                _recommendationEngine = Scope.Resolve<IRecommendationEngine>();
                
                _recommendedMovies = new List<RecommendedMovieItem>();
                _trendingMovies = new List<RecommendedMovieItem>();
                _movieRecommendationsTimeoutMilliseconds = MobileApp.Instance.Settings.MovieRecommendationsTimeoutMilliseconds;
                _trendingMoviesTimeoutMilliseconds = MobileApp.Instance.Settings.TrendingMoviesTimeoutMilliseconds;
            }
        }

        #region Movie Card Commands

        public ICommand LongPressedCommand { get; protected set; }
        /// <summary>
        /// Ignores a null movie. It builds the detail parameters from the app-wide SelectedTheater
        /// rather than this view model's Theater, then shows them in a popup. Any exception is
        /// logged and not rethrown, so a failed popup does not break the command.
        /// </summary>
        private async Task LongPressedHandler(BasicMovie basicMovie)
        {
            if (basicMovie != null)
            {
                try
                {
                    HapticFeedback.Perform(HapticFeedbackType.LongPress);
                    var param = new MovieDetailViewModel.Parameters()
                    {
                        LanrovoId = basicMovie.LanrovoId,
                        Theater = MobileApp.Instance.SelectedTheater,
                        MovieDetailMode = MovieDetailMode.Theater
                    };
                    var movie = basicMovie.ToMovieMetaData();
                    var detailVM = new MovieInfoPopupViewModel(Scope, movie, param);
                    MovieInfoPopUpPage popUp = new MovieInfoPopUpPage
                    {
                        BindingContext = detailVM
                    };
                    await PopupNavigation.Instance.PushAsync(popUp);
                }
                catch (Exception ex)
                {
                    MobileApp.Instance.LogException(ex);
                }
            }
        }

        public ICommand SingleTapCommand { get; protected set; }

        private async Task SingleTapHandler(BasicMovie basicMovie)
        {
            // The position is 1-based for tracking, so the first card reports 1; a movie not in
            // the list gives -1 + 1 = 0.
            var index = Movies.IndexOf(basicMovie) + 1;
            HomeViewModel.TrackHomePageEvent("featured_movies", index);
            await Navigate<MovieDetailViewModel, MovieDetailViewModel.Parameters>(new MovieDetailViewModel.Parameters()
            {
                LanrovoId = basicMovie.LanrovoId,
                Theater = Theater,
                SelectedDate = MobileApp.Instance.SelectedDate
            });

            // Both click-throughs can fire for one tap when a movie carries both flags.
            if (basicMovie.FlagRecommended)
            {
                SendRecommendedMovieClickThru();
            }
            if (basicMovie.FlagTrending)
            {
                SendTrendingdMovieClickThru();
            }
        }
        #endregion

        #region Parameters

        public class Parameters
        {
            public BasicTheater Theater { get; set; }
        }

        /// <summary>
        /// A null argument leaves Theater unchanged.
        /// </summary>
        public void Prepare(Parameters parameters)
        {
            if (parameters != null)
            {
                Theater = parameters.Theater;
            }
        }

        #endregion

        /// <summary>
        /// Clears both engine handlers so callbacks no longer reach this instance.
        /// </summary>
        public override void Stop()
        {
            base.Stop();
            if (_recommendationEngine != null)
            {
                Tracer.TraceDebug(nameof(FeaturedMoviesViewModel), "Unregistering recommended movies handler");
                _recommendationEngine.SetRecommendedMoviesHandler(null);
                _recommendationEngine.SetTrendingMoviesHandler(null);
            }
        }

        /// <summary>
        /// Registers the handler on first use, then arms the wait, resets the callback flag and
        /// records the start time before asking the engine to invoke the handler. The flag is reset
        /// before the call so that a callback arriving during the call is not overwritten.
        /// </summary>
        public void PreLoadRecommendedMoviesData()
        {
            if (_recommendationEngineEnabled && _recommendationEngine != null)
            {
                if (!_hasRegisteredForRecommendations)
                {
                    Tracer.TraceDebug(nameof(FeaturedMoviesViewModel), "Registering recommended movies handler");
                    _recommendationEngine.SetRecommendedMoviesHandler(HandleRecommendations);
                    _hasRegisteredForRecommendations = true;
                }
                
                _shouldWaitForRecommendations = true;
                _hasRecommendedMoviesCallbackFired = false;
                _recommendationRequestStartTime = DateTime.UtcNow;
                Tracer.TraceDebug(nameof(FeaturedMoviesViewModel), "Requesting that Recommendatoin Engine send recommended movies");
                IsBusy = true;
                _recommendationEngine.CallRecommendedMoviesHandler();
            }
        }
        
        /// <summary>
        /// Mirrors PreLoadRecommendedMoviesData, using the trending handler, flags, start time and
        /// timeout.
        /// </summary>
        public void PreLoadTrendingMoviesData()
        {
            if (_recommendationEngineEnabled && _recommendationEngine != null)
            {
                if (!_hasRegisteredForTrendingMovies)
                {
                    Tracer.TraceDebug(nameof(FeaturedMoviesViewModel), "Registering trending movies handler");
                    _recommendationEngine.SetTrendingMoviesHandler(HandleTrendingMovies);
                    _hasRegisteredForTrendingMovies = true;
                }
                
                _shouldWaitForTrendingMovies = true;
                _hasTrendingMoviesCallbackFired = false;
                _trendingMoviesRequestStartTime = DateTime.UtcNow;
                Tracer.TraceDebug(nameof(FeaturedMoviesViewModel), "Requesting that Recommendation Engine send trending movies");
                IsBusy = true;
                _recommendationEngine.CallTrendingMoviesHandler();
            }
        }
        
        /// <summary>
        /// Logs the elapsed time since the request and each item, then stores the list and raises
        /// the flag the wait loop polls. The list is stored before the flag is set, so a poller
        /// that sees the flag also sees the data.
        /// </summary>
        private void HandleRecommendations(List<RecommendedMovieItem> movies)
        {
            var timespan = DateTime.UtcNow - _recommendationRequestStartTime;
            Tracer.TraceDebug(nameof(FeaturedMoviesViewModel), $"Recommendation Engine took {timespan.TotalMilliseconds:F0} ms to recommend {movies.Count} movies:");
            for (var i = 0; i < movies.Count; ++i)
            {
                var movie = movies[i];
                Tracer.TraceDebug(nameof(FeaturedMoviesViewModel), $"  [{i}]: Id=\"{movie.Id}\", Name=\"{movie.Name}\"");
            }
            _recommendedMovies = movies;
            _hasRecommendedMoviesCallbackFired = true;
        }
        
        /// <summary>
        /// Trending counterpart of HandleRecommendations, with the same storage-before-flag order.
        /// </summary>
        private void HandleTrendingMovies(List<RecommendedMovieItem> movies)
        {
            var timespan = DateTime.UtcNow - _trendingMoviesRequestStartTime;
            Tracer.TraceDebug(nameof(FeaturedMoviesViewModel), $"Recommendation Engine took {timespan.TotalMilliseconds:F0} ms to get {movies.Count} trending movies:");
            for (var i = 0; i < movies.Count; ++i)
            {
                var movie = movies[i];
                Tracer.TraceDebug(nameof(FeaturedMoviesViewModel), $"  [{i}]: Id=\"{movie.Id}\", Name=\"{movie.Name}\"");
            }
            _trendingMovies = movies;
            _hasTrendingMoviesCallbackFired = true;
        }

        /// <summary>
        /// Clears the visible state, then fetches. A missing account or customer sends -1 as the
        /// customer id. Recommendations are integrated before trending, and each step moves items
        /// to the front, so trending titles end up ahead of recommended ones. IsInitialized is set
        /// only on success.
        /// </summary>
        public async Task LoadData()
        {
            ShowTryAgain = false;
            ShowFeaturedMovies = false;
            ShowFeaturedMoviesTitle = false;
            IsBusy = true;

            try
            {
                BaseResponse<FeaturedMoviesModel> response;
                if (Theater != null)
                {
                    response = await new TheaterClient().FeaturedMoviesAsync(Theater.Id, Account.Instance?.Customer?.Id ?? -1);
                }
                else
                {
                    response = await new MobileClient().FeaturedMoviesAsync();
                }
                
                // This list is reordered and flagged in place by both integrate methods before it
                // becomes Movies.
                var combinedMovies = response.Data.Movies;

                if (_hasRegisteredForRecommendations)
                {
                    await WaitForRecommendedMovies();
                    IntegrateRecommendedMovies(combinedMovies);
                }

                if (_hasRegisteredForTrendingMovies)
                {
                    await WaitForTrendingMovies();
                    IntegrateTrendingMovies(combinedMovies);
                }
                
                // Posted to the main thread, so the finally block may clear IsBusy before Movies
                // is actually replaced.
                MainThread.BeginInvokeOnMainThread(() => UpdateMovies(combinedMovies));
                IsInitialized = true;
            }
            catch (Exception)
            {
                // With a try-again command, the failure is shown as an empty list plus a try-again
                // prompt; without one, the exception reaches the caller.
                if (TryAgainCommand != null)
                {
                    Movies = new List<BasicMovie>();
                    ShowFeaturedMoviesTitle = true;
                    ShowFeaturedMovies = false;
                    ShowTryAgain = true;
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                IsBusy = false;
            }
        }

        private void UpdateMovies(List<BasicMovie> movies)
        {
            // An empty result hides both the title and the list.
            var showMovies = movies.Count > 0;
            ShowFeaturedMoviesTitle = showMovies;
            ShowFeaturedMovies = showMovies;
            Movies = movies;
        }

        #region Recommendation Engine Support

        /// <summary>
        /// Waits only for what remains of the budget. Example: with a budget of 1500 ms, if the
        /// featured fetch finished 400 ms after the request, it polls for up to 1100 ms; if 1600 ms
        /// had passed, it does not wait. After a timeout, integration uses whatever list was last
        /// stored, which may be empty or from an earlier callback.
        /// </summary>
        private async Task WaitForRecommendedMovies()
        {
            if (!_shouldWaitForRecommendations)
            {
                Tracer.TraceDebug(nameof(FeaturedMoviesViewModel), "No movie recommendations because PreLoadRecommendedMoviesData was not called");
                return;
            }
            // Disarmed before waiting, so a second LoadData call does not wait again without a new
            // preload.
            _shouldWaitForRecommendations = false;
            
            var elapsedMs = (int) (DateTime.UtcNow - _recommendationRequestStartTime).TotalMilliseconds;
            Tracer.TraceDebug(nameof(FeaturedMoviesViewModel), $"Non-Recommendation operations took {elapsedMs} ms");
            var timeoutMilliseconds = _movieRecommendationsTimeoutMilliseconds - elapsedMs;
            if (timeoutMilliseconds > 0)
            {
                Tracer.TraceDebug(nameof(FeaturedMoviesViewModel), $"Waiting an additional {timeoutMilliseconds} ms for recommendations");
                var waitStartTime = DateTime.UtcNow;
                var hasTimedOut = false;

                var pollingStartTime = DateTime.UtcNow;
                while (true)
                {
                    // The flag is checked before the first delay, so an early callback ends the
                    // wait at once; otherwise it polls every 100 ms.
                    if (_hasRecommendedMoviesCallbackFired)
                    {
                        hasTimedOut = false;
                        break;
                    }
                    await Task.Delay(100);
                    var pollingElapsedTime = DateTime.UtcNow.Subtract(pollingStartTime);
                    // Elapsed time is compared against the remaining budget, so the loop can
                    // overshoot by up to one 100 ms delay.
                    if (pollingElapsedTime.TotalMilliseconds <= timeoutMilliseconds)
                    {
                        continue;
                    }
                    hasTimedOut = true;
                    break;
                }

                if (hasTimedOut)
                {
                    Tracer.TraceDebug(nameof(FeaturedMoviesViewModel), "Timed out waiting for recommendations");
                }
                else
                {
                    var waitDuration = DateTime.UtcNow - waitStartTime;
                    Tracer.TraceDebug(nameof(FeaturedMoviesViewModel), $"Waited {waitDuration.TotalMilliseconds:F0} ms for recommendations");
                }
            }
            else
            {
                Tracer.TraceDebug(nameof(FeaturedMoviesViewModel), "No additional waiting for recommendations");
            }
        }
        
        /// <summary>
        /// Same remaining-budget polling as WaitForRecommendedMovies, using the trending start
        /// time, timeout and callback flag.
        /// </summary>
        private async Task WaitForTrendingMovies()
        {
            if (!_shouldWaitForTrendingMovies)
            {
                Tracer.TraceDebug(nameof(FeaturedMoviesViewModel), "No trending movies because PreLoadTrendingMoviesData was not called");
                return;
            }
            _shouldWaitForTrendingMovies = false;
            
            var elapsedMs = (int) (DateTime.UtcNow - _trendingMoviesRequestStartTime).TotalMilliseconds;
            Tracer.TraceDebug(nameof(FeaturedMoviesViewModel), $"Non-Recommendation operations took {elapsedMs} ms");
            var timeoutMilliseconds = _trendingMoviesTimeoutMilliseconds - elapsedMs;
            if (timeoutMilliseconds > 0)
            {
                Tracer.TraceDebug(nameof(FeaturedMoviesViewModel), $"Waiting an additional {timeoutMilliseconds} ms for Recommendation Enginge trending movies");
                var waitStartTime = DateTime.UtcNow;
                var hasTimedOut = false;

                var pollingStartTime = DateTime.UtcNow;
                while (true)
                {
                    if (_hasTrendingMoviesCallbackFired)
                    {
                        hasTimedOut = false;
                        break;
                    }
                    await Task.Delay(100);
                    var pollingElapsedTime = DateTime.UtcNow.Subtract(pollingStartTime);
                    if (pollingElapsedTime.TotalMilliseconds <= timeoutMilliseconds)
                    {
                        continue;
                    }
                    hasTimedOut = true;
                    break;
                }

                if (hasTimedOut)
                {
                    Tracer.TraceDebug(nameof(FeaturedMoviesViewModel), "Timed out waiting for trending movies");
                }
                else
                {
                    var waitDuration = DateTime.UtcNow - waitStartTime;
                    Tracer.TraceDebug(nameof(FeaturedMoviesViewModel), $"Waited {waitDuration.TotalMilliseconds:F0} ms for trending movies");
                }
            }
            else
            {
                Tracer.TraceDebug(nameof(FeaturedMoviesViewModel), "No additional waiting for trending movies");
            }
        }

        /// <summary>
        /// Clears every FlagRecommended first, so flags from a previous load do not persist. The
        /// engine list is then copied and reversed so that moving each match to the front leaves
        /// the matches in engine order. Example: engine [A,B] and list [X,A,Y,B]; processing B
        /// gives [B,X,A,Y], then A gives [A,B,X,Y].
        /// </summary>
        private void IntegrateRecommendedMovies(List<BasicMovie> movies)
        {
            var recommendedMovies = new List<RecommendedMovieItem>(_recommendedMovies);
            Tracer.TraceDebug(nameof(FeaturedMoviesViewModel), $"Retrieved {recommendedMovies.Count} recommended movies");
            recommendedMovies.Reverse();

            foreach (var movieViewModel in movies) {movieViewModel.FlagRecommended = false;}

            foreach (var recommendedMovie in recommendedMovies)
            {
                // Items whose id cannot be parsed are skipped; ExtractMovieId has already logged
                // why.
                if (ExtractMovieId(recommendedMovie) is not { } recommendedMovieId)
                {
                    continue;
                }

                // Only the first movie with a matching LanrovoId is moved and flagged.
                BasicMovie movieViewModel = movies.FirstOrDefault(m => m.LanrovoId == recommendedMovieId);
                if (movieViewModel != null)
                {
                    ReorderAndMarkRecommendedMovie(movies, movieViewModel);
                }
                else
                {
                    Tracer.TraceInfo(nameof(FeaturedMoviesViewModel), $"Recommended movie was not found, ID={recommendedMovieId}");
                }
            }
        }

        /// <summary>
        /// Uses the same reverse-then-move ordering as IntegrateRecommendedMovies but does not
        /// clear FlagTrending beforehand. Because it runs after recommendations, a title in both
        /// lists is moved again and keeps both flags.
        /// </summary>
        private void IntegrateTrendingMovies(List<BasicMovie> movies)
        {
            var trendingMovies = new List<RecommendedMovieItem>(_trendingMovies);
            Tracer.TraceDebug(nameof(FeaturedMoviesViewModel), $"Retrieved {trendingMovies.Count} trending movies");
            trendingMovies.Reverse();

            foreach (var trendingMovie in trendingMovies)
            {
                if (ExtractMovieId(trendingMovie) is not { } trendingMovieId)
                {
                    continue;
                }

                var movieViewModel = movies.FirstOrDefault(m => m.LanrovoId == trendingMovieId);
                if (movieViewModel != null)
                {
                    ReorderAndMarkTrendingMovie(movies, movieViewModel);
                }
                else
                {
                    Tracer.TraceInfo(nameof(FeaturedMoviesViewModel), $"Trending movie was not found, ID={trendingMovieId}");
                }
            }
        }

        /// <summary>
        /// Takes the second '|'-separated segment as the integer id; further segments are ignored.
        /// Example: "x|123" gives 123, while "123" (no delimiter) and "x|abc" (not an integer) give
        /// null with a warning.
        /// </summary>
        private int? ExtractMovieId(RecommendedMovieItem movie)
        {
            int? movieId = null;
            var idParts = movie.Id.Split('|');
            if (idParts.Length > 1)
            {
                if (int.TryParse(idParts[1], out var id))
                {
                    movieId = id;
                }
                else
                {
                    Tracer.TraceWarn(nameof(FeaturedMoviesViewModel), $"Movie ID is not an integer, ID=\"{movie.Id}\"");
                }
            }
            else
            {
                Tracer.TraceWarn(nameof(FeaturedMoviesViewModel), $"Movie ID has no delimiter, ID=\"{movie.Id}\"");
            }
            return movieId;
        }

        /// <summary>
        /// Moves the movie to index 0. A virtual reality movie is still moved but is not flagged.
        /// </summary>
        private void ReorderAndMarkRecommendedMovie(List<BasicMovie> movieViewModels, BasicMovie movie)
        {
            var index = movieViewModels.IndexOf(movie);
            if (index != 0)
            {
                Tracer.TraceDebug(nameof(FeaturedMoviesViewModel), $"Moving movie from index {index} to the first of the list, ID={movie.LanrovoId}, Title=\"{movie.Title}\"");
                movieViewModels.RemoveAt(index);
                movieViewModels.Insert(0, movie);
            }
            else
            {
                Tracer.TraceDebug(nameof(FeaturedMoviesViewModel), $"Movie was already the first in the list, ID={movie.LanrovoId}, Title=\"{movie.Title}\"");
            }

            if (!movie.FlagVirtualReality)
            {
                movie.FlagRecommended = true;
            }
            else
            {
                Tracer.TraceInfo(nameof(FeaturedMoviesViewModel), $"Not marking VR movie as recommended/trending, ID={movie.LanrovoId}, Title=\"{movie.Title}\"");
            }
        }
        
        /// <summary>
        /// Same move-to-front rule as ReorderAndMarkRecommendedMovie, but sets FlagTrending;
        /// virtual reality movies are moved without the flag.
        /// </summary>
        private void ReorderAndMarkTrendingMovie(List<BasicMovie> movieViewModels, BasicMovie movie)
        {
            var index = movieViewModels.IndexOf(movie);
            if (index != 0)
            {
                Tracer.TraceDebug(nameof(FeaturedMoviesViewModel), $"Moving movie from index {index} to the first of the list, ID={movie.LanrovoId}, Title=\"{movie.Title}\"");
                movieViewModels.RemoveAt(index);
                movieViewModels.Insert(0, movie);
            }
            else
            {
                Tracer.TraceDebug(nameof(FeaturedMoviesViewModel), $"Movie was already the first in the list, ID={movie.LanrovoId}, Title=\"{movie.Title}\"");
            }

            if (!movie.FlagVirtualReality)
            {
                movie.FlagTrending = true;
            }
            else
            {
                Tracer.TraceInfo(nameof(FeaturedMoviesViewModel), $"Not marking VR movie as trending, ID={movie.LanrovoId}, Title=\"{movie.Title}\"");
            }
        }
        
        /// <summary>
        /// Does nothing when the engine was never resolved.
        /// </summary>
        public void SendRecommendedMovieClickThru()
        {
            _recommendationEngine?.SendRecommendedMovieClickThru();
        }
        
        public void SendTrendingdMovieClickThru()
        {
            _recommendationEngine?.SendTrendingMovieClickThru();
        }

        #endregion      
        
        /// <summary>
        /// Tracked per instance, so only the first scroll of this view model is reported.
        /// </summary>
        private bool isFirstScroll = true;

        /// <summary>
        /// The RelayCommand attribute generates a CollectionViewScrolledCommand property for the
        /// view to bind to, which is why the class is partial.
        /// </summary>
        [RelayCommand]
        private void CollectionViewScrolled()
        {
            if (isFirstScroll)
            {
                HomeViewModel.TrackHomePageEvent("featured_movies");
                isFirstScroll = false;
            }
        }
    }
}
