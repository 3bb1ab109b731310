/*
 * Holds the showtimes for one movie, filled by one of three loads: a given theater plus the
 * theaters near it, theaters near a zip code, or theaters near device coordinates. Each load
 * clears ShowTryAgain and IsInitialized first and sets IsInitialized only on success. On any
 * exception a load logs it and sets ShowTryAgain, so the view can offer the caller-supplied
 * try-again command. The theater load adds to the existing list, while the zip and coordinate
 * loads replace it. Two commands toggle a theater favorite and open a theater's home page after
 * storing it as the selected theater.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class MovieDetailShowtimesViewModel : TalvabexViewModel
    {
        /// <summary>
        /// One client serves every load in this instance.
        /// </summary>
        private MovieClient _movieClient = new MovieClient(false);

        public MovieDetailShowtimesViewModel(ILifetimeScope scope, BasicMovie movie, ICommand tryAgainCommand) : base(scope)
        {
            Movie = movie;

            TryAgainHeaderText = "Movie Showtimes";
            TryAgainHelpText = "Unable to download movie showtimes.";
            TryAgainCommand = tryAgainCommand;

            ToggleFavorite = SetupCommand<BasicTheater>(ToggleFavoriteHandler, false, CommandCoordinatorScope.ViewModel);

            TheaterSelected = SetupCommand<BasicTheater>(TheaterSelectedHandler, false, CommandCoordinatorScope.ViewModel);

            // Created up front so the theater load can add to it before any other load has run.
            TheaterMovieShowtimes = new List<MovieShowTimes>();
        }

        public ICommand ToggleFavorite { get; }

        /// <summary>
        /// As an async void handler it cannot be awaited, so failures from the favorite toggle are
        /// caught and passed to HandleException here.
        /// </summary>
        private async void ToggleFavoriteHandler(BasicTheater theater)
        {
            try
            {
                await Account.Instance.ToggleFavoriteAsync(theater);
            }
            catch (Exception ex)
            {
                HandleException(ex, "Toggle favorite theatre");
            }
        }

        public ICommand TheaterSelected { get; }

        private async void TheaterSelectedHandler(BasicTheater theater)
        {
            // The selection is stored app-wide before navigation starts.
            MobileApp.Instance.SelectedTheater = theater;

            await Navigate<TheaterHomeViewModel>(true);
        }

        public BasicMovie Movie { get; }

        public Discount Discount { get; }

        public List<ShowtimesByPrintType> ShowtimesByPrintType { get; }

        public BasicTheater BasicTheater { get; }

        public bool PassRestricted { get; }

        public List<MovieShowTimes> TheaterMovieShowtimes
        {
            get;
            private set;
        }

        /// <summary>
        /// Adds the selected theater's showtimes and then the nearby ones to the current list
        /// without clearing it. Any failure, including one in the nearby step, is caught below.
        /// </summary>
        public async Task LoadMovieDetailsShowtimesInfo(int theaterId, DateTime selectedDate)
        {
            ShowTryAgain = false;
            IsInitialized = false;

            try
            {
                var response = await _movieClient.SelectedTheaterMovieShowtimes(Movie.LanrovoId, theaterId, selectedDate);
                TheaterMovieShowtimes.Add(response.Data);
                // Runs after the selected theater's entry is added, so that entry comes first in
                // the list.
                await LoadNearByTheatersMovieShowtimesInfo(selectedDate, theaterId);
                IsInitialized = true;
            }
            catch (Exception ex)
            {
                ShowTryAgain = true;
                MobileApp.Instance.LogException(ex);
            }
        }

        public async Task LoadMovieDetailsShowtimesInfoByZip(string zipCode, DateTime selectedDate)
        {
            ShowTryAgain = false;
            IsInitialized = false;

            try
            {
                var response = await _movieClient.NearByShowTimesByZip(Movie.LanrovoId, selectedDate, zipCode);
                // Replaces earlier results instead of appending to them.
                TheaterMovieShowtimes = new List<MovieShowTimes>();
                foreach (var nearByTheater in response.Data)
                {
                   TheaterMovieShowtimes.Add(nearByTheater);
                }
                IsInitialized = true;
            }
            catch (Exception ex)
            {
                ShowTryAgain = true;
                MobileApp.Instance.LogException(ex);
            }
        }

        public async Task LoadMovieDetailsShowtimesInfoByGeoCoordinates(float lat, float lon, DateTime selectedDate)
        {
            ShowTryAgain = false;
            IsInitialized = false;

            try
            {
                BaseResponse<List<MovieShowTimes>> response;

                // The setting decides whether to resolve the single nearest theater before falling
                // back to a plain nearby search.
                if (MobileApp.Instance.Settings.EnableNearestTheaterLookupForDeviceLocation)
                {
                    var nearestTheater = await _movieClient.GetNearestTheaterIdByGeoCoordinates(lat, lon);

                    // A positive id means a theater was found. A null response or an id of zero or
                    // less falls back to the nearby search by coordinates.
                    if (nearestTheater != null && nearestTheater.Data > 0)
                    {
                        // The nearest theatre's own showtimes come first, then those near it.
                        await LoadMovieDetailsShowtimesInfo(nearestTheater.Data, selectedDate);
                        // The delegated load sets IsInitialized and ShowTryAgain and handles its
                        // own errors, so the list rebuild below is skipped.
                        return;
                    }
                    else
                    {
                        response = await _movieClient.NearByShowTimesByGeoCoordinates(Movie.LanrovoId, selectedDate, lat, lon);
                    }
                }
                else
                {
                    response = await _movieClient.NearByShowTimesByGeoCoordinates(Movie.LanrovoId, selectedDate, lat, lon);
                }

                TheaterMovieShowtimes = new List<MovieShowTimes>();

                foreach (var nearByTheater in response.Data)
                {
                    TheaterMovieShowtimes.Add(nearByTheater);
                }

                IsInitialized = true;
            }
            catch (Exception ex)
            {
                ShowTryAgain = true;
                MobileApp.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Does nothing when Movie is null. Foreach over a null Data throws a
        /// NullReferenceException, which the calling load's catch turns into ShowTryAgain.
        /// </summary>
        private async Task LoadNearByTheatersMovieShowtimesInfo(DateTime selectedDate, int theaterId)
        {
            if (Movie != null)
            {
                var movieShowTimes = await _movieClient.NearByTheatersMovieShowtimes(Movie.LanrovoId, selectedDate, theaterId);
                foreach (var showTime in movieShowTimes?.Data)
                {
                    TheaterMovieShowtimes?.Add(showTime);
                }
            }
        }
    }
}
