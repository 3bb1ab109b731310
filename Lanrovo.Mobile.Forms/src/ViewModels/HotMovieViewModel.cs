/*
 * Loads one featured movie from the movie API, exposes its id, poster URL and title for binding,
 * and decides whether its panel shows from a tracking record that MobileApp keeps per movie,
 * looked up with a key built from the movie id and "HM-". LoadData must run first: it sets
 * MovieMini, stores a tracking record if none is found, then reads that record's ShowView flag.
 * Dismissing clears the flag in the stored record and logs an analytics event, and the dismiss
 * command also sends HotMovieDismissedMessage. Navigating logs an event and opens the movie detail
 * view.
 */
using CommunityToolkit.Mvvm.Messaging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.Messages;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.Views;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class HotMovieViewModel : TalvabexViewModel
    {
        #region Event Constants
        // Route to Movie Summary
        const string MovieDetailViewNavigatedTo = "Movie Detail View Navigated To";

        // Close View
        const string HotMovieViewDismissed = "Hot Movie View Dismissed";
        #endregion

        #region Variables
        MovieMini _movieMini;
        #endregion

        #region Properties

        /// <summary>
        /// Falls back to -1 while no movie is loaded, and that value is what navigation passes on.
        /// </summary>
        public int LanrovoId => _movieMini?.LanrovoId ?? -1;

        public string HiResMoviePosterUrl => _movieMini?.HiResMoviePosterUrl;

        public string MovieTitle => _movieMini?.Title;

        public MovieMini MovieMini
        {
            get => _movieMini;
            private set
            {
                // The three derived properties read _movieMini, so each gets its own change notice
                // after the field is set; without these, bound views would keep the old poster and
                // title.
                SetProperty(ref _movieMini, value);
                RaisePropertyChanged(nameof(LanrovoId));
                RaisePropertyChanged(nameof(HiResMoviePosterUrl));
                RaisePropertyChanged(nameof(MovieTitle));
            }
        }

        bool _showHotMoviePanel;

        public bool ShowHotMoviePanel
        {
            get => _showHotMoviePanel;
            private set => SetProperty(ref _showHotMoviePanel, value);
        }

        #endregion

        #region Commands

        public ICommand NavigateToMovieCommand { get; private set; }

        public ICommand DismissCommand { get; private set; }

        #endregion

        #region Constructor

        public HotMovieViewModel(ILifetimeScope scope) : base(scope)
        {
            NavigateToMovieCommand = SetupAsyncCommand(NavigateToMovieHandler);
            DismissCommand = SetupCommand(DismissHandler);
        }
        #endregion

        #region Load Data

        public async Task LoadData()
        {
            // Cleared in finally, so a failed request never leaves the view busy.
            IsBusy = true;

            var tempClient = new MovieClient(false);

            try
            {
                var response = await tempClient.GetHotMoviePanel();
                
                if (response?.Data != null)
                {
                    MovieMini = response.Data;
                    // Runs before the lookup below and stores a new record with ShowView true when
                    // none is found for this movie's key.
                    StartHotMovieTracking(MovieMini);
                    var hotMovieTracking = MobileApp.Instance.GetHotMovieTracking(MovieMini.LanrovoId.ToString().CreateCompositeKey("HM-"));
                    ShowHotMoviePanel = hotMovieTracking.ShowView;
                }
                else
                {
                    // Only the panel is hidden here; MovieMini keeps whatever an earlier load set.
                    ShowHotMoviePanel = false;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged, not rethrown, and ShowHotMoviePanel keeps its previous value.
                MobileApp.Instance.LogException(ex);
            }
            finally
            {
                IsBusy = false;
            }
        }

        #endregion

        #region Navigation 

        async Task NavigateToMovieHandler()
        {
            // The analytics event is recorded before navigation starts.
            TrackHotMovieViewModel(MovieTitle, MovieDetailViewNavigatedTo);

            await Navigate<MovieDetailViewModel, MovieDetailViewModel.Parameters>(
                new MovieDetailViewModel.Parameters() { LanrovoId = LanrovoId }, true);
        }

        void DismissHandler()
        {
            DismissHotMovie();

            WeakReferenceMessenger.Default.Send(new HotMovieDismissedMessage(false));
        }

        #endregion

        #region Methods

        /// <summary>
        /// Being public, this can also be called directly; that path hides the panel but sends no
        /// dismiss message. With no movie loaded, only the panel flag changes.
        /// </summary>
        public void DismissHotMovie()
        {
            if (MovieMini != null)
            {
                var hotMovieTracking = MobileApp.Instance.GetHotMovieTracking(MovieMini.LanrovoId.ToString().CreateCompositeKey("HM-"));
                hotMovieTracking.ShowView = false;
                // The cleared flag is written back through the same tracking store that LoadData
                // reads ShowView from.
                MobileApp.Instance.UpdateHotMovieTracking(hotMovieTracking);
                TrackHotMovieViewModel(MovieTitle, HotMovieViewDismissed);
            }

            ShowHotMoviePanel = false;
        }

        // Start Hot Movie Tracking
        void StartHotMovieTracking(MovieMini movieMini)
        {
            // Reads the MovieMini property, not the movieMini argument.
            var movieTracking = MobileApp.Instance.GetHotMovieTracking(MovieMini.LanrovoId.ToString().CreateCompositeKey("HM-"));
            if (movieTracking == null)
            {
                movieTracking = CreateHotMovieTrackingItem();
            }
            MobileApp.Instance.UpdateHotMovieTracking(movieTracking);
        }

        // Create Hot Movie Tracking
        HotMovieTracking CreateHotMovieTrackingItem()
        {
            // Id holds the bare LanrovoId string, without the "HM-" prefix used in lookups.
            return new HotMovieTracking
            {
                Id = LanrovoId.ToString(),
                ShowView = true
            };
        }

        #endregion

        #region Analytics

        public void TrackHotMovieViewModel(string Movie_Title, string EventType)
        {
            try
            {
                var pageName = GetCurrentPageName();

                var Parameters = new Dictionary<string, string>()
                    {
                        { AnalyticsHotMovieParams.PageName, pageName },
                        { AnalyticsHotMovieParams.EventType, EventType },
                        { AnalyticsHotMovieParams.MovieTitle, Movie_Title }
                    };

                // Both event types go under the same event id and differ only by the EventType
                // parameter. Failures are logged, traced and reported, never thrown to the caller.
                Analytics.MeasureEvent(AnalyticsEventIds.HotMovieViewDisplayed, Parameters, false);
            }
            catch (Exception exc)
            {
                MobileApp.Instance.LogException(exc);
                MobileApp.Instance.TraceWarn(nameof(HotMovieViewModel), exc.ToString());

                Analytics.ReportException(exc, null);
            }
        }

        #endregion
    }
}
