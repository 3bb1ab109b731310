/*
 * Drives a movie detail page: it loads the movie's info, a bulletin, optional promos, show dates
 * and showtimes, then fills a single bound list with the child view models to display. Prepare
 * stores the navigation parameters and picks one of three location modes (Theater, ZipCode,
 * GeoCoordinates); Initialize then calls LoadData, which rebuilds every child view model for that
 * mode. Later zip, location or date changes reload through the same LoadData or LoadShowTimes
 * path, and each of those reads the current mode. The view model also toggles the movie in the
 * account's watch list and can auto-play a requested trailer. Stop detaches the date event handler
 * and all messenger registrations made in the constructor.
 */
using Autofac;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using Lanrovo.Mobile.Forms.Enums;
using Lanrovo.Mobile.Forms.Messages;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.Services.Iterable;
using Lanrovo.Mobile.Forms.Services.Teal;
using LanrovoApiClient = Lanrovo.Web.Umbraco.Mobile.ApiClients;
using LanrovoApiModels = Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
using Lanrovo.Mobile.Forms.Services.Facebook;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public partial class MovieDetailViewModel : TalvabexViewModel<MovieDetailViewModel.Parameters>
    {
        #region [Properties]
        [ObservableProperty] private LocateSearchTheatersViewModel _searchTheaterVM;
        [ObservableProperty] private BulletinViewModel _movieBulletinVM;
        /// <summary>
        /// False until a bulletin view model exists. Being computed, it changes only when the UI
        /// re-reads it, which happens through the RaiseAllPropertiesChanged call at the end of
        /// LoadData.
        /// </summary>
        public bool ShowBulletin => MovieBulletinVM?.ShowBulletin ?? false;
        private BasicTheater _theater;
        public BasicTheater Theater => _theater;
        public MovieDetailMode MovieDetailsMode { get; set; }

        public int SelectedMovieID { get; private set; }

        public DateTime SelectedDate
        {
            get;
            private set;
        }
        public string ZipCode { get; set; }
        /// <summary>
        /// Plain property with no change notification of its own. LoadData replaces it on every
        /// load, and the bindings pick up the new value only through the final
        /// RaiseAllPropertiesChanged.
        /// </summary>
        public MovieDetailInfoViewModel MovieDetailInfoVM { get; protected set; }

        /// <summary>
        /// Index into the movie's image/trailer list. Minus one means no trailer was requested or
        /// it has already been handled.
        /// </summary>
        private int _trailerId = -1;

        #region ShowDates/Showtimes
        /// <summary>
        /// Set while a watch list add or remove is awaiting, so further taps during that time are
        /// ignored.
        /// </summary>
        bool _modifyingWatchList;
        private MovieDetailsWatchListViewModel _movieDetailsWatchListVM;
        [ObservableProperty] private ShowDateSelectorViewModel _showDateSelectorVM;
        [ObservableProperty] private MovieDetailShowtimesViewModel _movieShowtimesVM;
        #endregion

        /// <summary>
        /// Replaced only in Theater mode with a known theater. Like MovieDetailInfoVM, it reaches
        /// the bindings through RaiseAllPropertiesChanged.
        /// </summary>
        public PromosViewModel PromosViewVM
        {
            get;
            protected set;
        }

        /// <summary>
        /// Alternates on each tap while the user is signed out. The first tap opens sign-in and
        /// sets it, and the next one only clears it.
        /// </summary>
        public bool RetryWatchList { get; set; }

        [ObservableProperty] private string _showtimesHeaderText = "Showtimes";

        [ObservableProperty] private bool _showMovieDetails;

        [ObservableProperty] private bool _showDateSelector;

        public bool IsPromo { get; set; }

        #endregion
        #region [Fields]
        [ObservableProperty] private bool _isInWatchList;
        [ObservableProperty] private bool _isLocated;
        #endregion
        #region Services
        protected IFacebook _facebook;
        private readonly IIterable _iterable;
        #endregion
        public MovieDetailViewModel(ILifetimeScope scope, IIterable iterable, IFacebook facebook = null) : base(scope)
        {
            InAppMessagePageName = "MovieDetails";
            ListData = new ListViewModel();
            // Built once here and reused. LoadData shows it as the only list item when Theater
            // mode has no theater.
            SearchTheaterVM = new LocateSearchTheatersViewModel(Scope, 5, LocateSearchTheaterMode.SearchOnly, null);
            // Retry reloads the whole page. The same command is also passed to every showtimes
            // view model built in LoadShowTimes.
            TryAgainCommand = SetupAsyncCommand(LoadData);
            WatchListCommand = SetupAsyncCommand(WatchListhHandler);

            WeakReferenceMessenger.Default.Register<VideoClosedMessage>(this, OnVideoClosed);
            WeakReferenceMessenger.Default.Register<ZipCodeUpdatedMessage>(this, OnZipCodeUpdated);
            // The handler is an async lambda, so its errors surface on no caller.
            // OnLocationUpdated catches and logs its own exceptions for that reason.
            WeakReferenceMessenger.Default.Register<LocationUpdatedMessage>(this, async (receipient, locationUpdatedMessage) =>
            {
                await OnLocationUpdated();
            });
            _facebook = facebook;
            _iterable = iterable;
        }
        public override void Prepare(Parameters parameter)
        {
            if (parameter != null)
            {
                _theater = parameter.Theater;
                SelectedMovieID = parameter.LanrovoId;
                SelectedDate = parameter.SelectedDate;
                MovieDetailsMode = parameter.MovieDetailMode;
                if (parameter.MovieDetailMode == MovieDetailMode.Theater || parameter.MovieDetailMode == MovieDetailMode.ZipCode)
                {
                    // The zip from the parameters is taken in Theater and ZipCode mode; the
                    // coordinate mode keeps whatever ZipCode already holds.
                    if (!string.IsNullOrEmpty(parameter.ZipCode))
                    {
                        ZipCode = parameter.ZipCode;
                    }
                }

                // Theater mode without a theater falls back to the last searched zip first, then
                // to the device location. If neither exists, the mode stays Theater and LoadData
                // shows the theater search instead of showtimes.
                if (MovieDetailsMode == MovieDetailMode.Theater && _theater == null)
                {
                    if (!string.IsNullOrWhiteSpace(MobileApp.Instance.LastSearchedZipCode))
                    {
                        MovieDetailsMode = MovieDetailMode.ZipCode;
                        ZipCode = MobileApp.Instance.LastSearchedZipCode;
                    }
                    else if (MobileApp.Instance.HasLocation)
                    {
                        MovieDetailsMode = MovieDetailMode.GeoCoordinates;
                    }
                }
                // Runs after the fallback above, so the zip code comes from the theater only when
                // neither the parameters nor the last search supplied one.
                if (string.IsNullOrEmpty(ZipCode) && _theater != null)
                {
                    ZipCode = _theater.ZipCode;
                }

                _trailerId = parameter.TrailerId;

                // Seeds the watch list state from the account. WatchListhHandler keeps it in sync
                // afterwards.
                IsInWatchList = Account.Instance.IsMovieInWatchList(SelectedMovieID);

            }
        }
        protected async Task OnLocationUpdated()
        {
            try
            {
                // The mode switches even when a load is already running. In that case no reload
                // happens here, and the new mode only applies to the next LoadData or date
                // selection.
                MovieDetailsMode = MovieDetailMode.GeoCoordinates;
                if (!IsBusy)
                {
                    await LoadData();
                }
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
        }
        /// <summary>
        /// An async void messenger callback, so every exception must be caught here. An empty zip
        /// is ignored and leaves the mode unchanged.
        /// </summary>
        protected async void OnZipCodeUpdated(object r, ZipCodeUpdatedMessage message)
        {
            try
            {
                if (!string.IsNullOrEmpty(message.ZipCode))
                {
                    MovieDetailsMode = MovieDetailMode.ZipCode;
                    ZipCode = message.ZipCode;
                    if (!IsBusy)
                    {
                        await LoadData();
                    }
                }
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
        }
        public ICommand WatchListCommand { get; protected set; }
        private async Task WatchListhHandler()
        {
            try
            {
                // Re-entry guard. The finally block clears the flag whether the account call
                // succeeded, failed or threw.
                if (!_modifyingWatchList)
                {
                    _modifyingWatchList = true;
                    if (Account.Instance.IsLoggedIn)
                    {
                        if (!Account.Instance.IsMovieInWatchList(SelectedMovieID))
                        {
                            // A false result from the account leaves IsInWatchList unchanged and
                            // shows an alert. The same applies to the remove branch below.
                            var added = await Account.Instance.AddMovieToWatchListAsync(SelectedMovieID);
                            if (added)
                            {
                                IsInWatchList = true;
                                if (Settings.NotificationsAllowed)
                                {
                                    ShowPopToast("Added to Watch List & Reminder Set", 2000);
                                }
                                else
                                {
                                    ShowPopToast("Added to Watch List", 2000);
                                }
                            }
                            else
                            {
                                ShowAlert("Add Error", "Unable to add movie to your watch list. Please check connection and try again.", "OK");
                            }
                        }
                        else
                        {
                            var removed = await Account.Instance.RemoveMovieFromWatchListAsync(SelectedMovieID);
                            if (removed)
                            {
                                IsInWatchList = false;
                                ShowPopToast("Removed from your watch list", 2000);
                            }
                            else
                            {
                                ShowAlert("Remove Error", "Unable to remove movie from your watch list. Please check connection and try again.", "OK");
                            }
                        }
                    }
                    else
                    {
                        if (!RetryWatchList)
                        {
                            await Navigate<SignInViewModel>(true);
                            RetryWatchList = true;
                        }
                        else
                        {
                            RetryWatchList = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
            finally
            {
                _modifyingWatchList = false;
            }
        }
        public async Task ReportViewMovieEvent(LanrovoApiModels.Movie movie, LanrovoApiModels.BasicTheater theater)
        {
            // The Facebook call is not awaited, so its completion and any failure are not observed
            // here. Only the Iterable tracking is awaited.
            _facebook?.MovieViewedAsync(movie);
            if (_iterable != null)
            {
                await _iterable.TrackMovieViewedEventAsync(movie);
            }
        }
        void StopViewMovieEvent()
        {

        }
        public override async Task Initialize()
        {
            await base.Initialize();
            try
            {
                TalvabexViewModel.Analytics.MeasureScreen(AnalyticsScreenNames.MovieDetail);
                // With no trailer requested, the details show right away. Otherwise
                // CheckForTrailerAutoPlay decides after loading, and the details may wait until
                // the video closes.
                if (_trailerId < 0)
                    ShowMovieDetails = true;
                // Must come before CheckForTrailerAutoPlay, because the trailer list lives on the
                // MovieDetailInfoVM that LoadData creates.
                await LoadData();
                CheckForTrailerAutoPlay();
                await SearchTheaterVM.Initialize();
                if (MovieDetailInfoVM?.Movie != null)
                {
                    var dict = new Dictionary<string, object>();
                    dict.SafeAdd("movie_actors", MovieDetailInfoVM.Movie.Cast);
                    dict.SafeAdd("movie_director", MovieDetailInfoVM.Movie.Directors);
                    dict.SafeAdd("movie_distributor", MovieDetailInfoVM.Movie.Distributors);
                    dict.SafeAdd("movie_genre", MovieDetailInfoVM.Movie.Genres);
                    dict.SafeAdd("movie_rating", MovieDetailInfoVM.Movie.MpaaRating);
                    // The release date is added only when present, as a month/day/year string.
                    if (MovieDetailInfoVM?.Movie?.OpenDate != null)
                    {
                        dict.SafeAdd("movie_release_date", MovieDetailInfoVM.Movie.OpenDate.Value.ToString("MM/dd/yyyy"));
                    }
                    // Id and title are sent as one-element lists rather than as single values.
                    dict.SafeAdd("product_id", new List<int> { MovieDetailInfoVM.Movie.LanrovoId });
                    dict.SafeAdd("product_name", new List<string> { MovieDetailInfoVM?.Movie?.Title });
                    TrackTealiumPageEvents(dict);
                }
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
        }

        public override void Stop()
        {
            base.Stop();

            StopViewMovieEvent();

            // Detaches from the current selector so a date event raised after the page stops no
            // longer reloads showtimes.
            if (ShowDateSelectorVM != null)
            {
                ShowDateSelectorVM.ShowDateSelected -= ShowDateSelected;
            }

            SearchTheaterVM?.Stop();
            _movieDetailsWatchListVM?.Stop();
            MovieBulletinVM?.Stop();

            // Removes the three messenger registrations made in the constructor.
            WeakReferenceMessenger.Default.UnregisterAll(this);
        }

        public async Task LoadData()
        {
            try
            {
                // Resets the page state at the start of each load. A later failure leaves
                // IsInitialized false and ShowTryAgain set by HandleException.
                IsInitialized = false;
                ShowTryAgain = false;
                IsBusy = true;
                ServiceCallException = null;
                ShowProgress();

                // A fresh info view model on every load, so a retry or a zip or location change
                // always refetches the movie.
                MovieDetailInfoVM = new MovieDetailInfoViewModel(Scope);
                await MovieDetailInfoVM.Load(SelectedMovieID);
                RaisePropertyChanged("MovieDetailInfoViewModel_Loaded");

                if (MovieDetailInfoVM.Movie != null)
                {
                    await ReportViewMovieEvent(MovieDetailInfoVM.Movie, Theater);
                }

                var virtReality = MovieDetailInfoVM.Movie.FlagVirtualReality;

                // The old selector is unsubscribed before it is replaced, so a stale instance
                // cannot trigger LoadShowTimes.
                if (ShowDateSelectorVM != null)
                {
                    ShowDateSelectorVM.ShowDateSelected -= ShowDateSelected;
                }

                ShowDateSelectorVM = new ShowDateSelectorViewModel(Scope, ShowDateSelectorViewModel.Mode.Movie, _theater, SelectedMovieID, SelectedDate, virtReality);
                ShowDateSelectorVM.ShowDateSelected += ShowDateSelected;
                IsPromo = false;

                IsLocated = true;
                // Bulletin loading swallows its own errors, so a failed bulletin never stops
                // showtimes from loading.
                MovieBulletinVM = new BulletinViewModel(Scope, null);
                await LoadBulletin(SelectedMovieID, MovieBulletinVM);
                RaisePropertyChanged("MovieBulletinVM");
                switch (MovieDetailsMode)
                {
                    case MovieDetailMode.Theater:
                        // Theater mode with a theater loads promos first. IsPromo turns true only
                        // when they initialized and there is at least one.
                        if (_theater != null)
                        {
                            PromosViewVM = new PromosViewModel(Scope, PromosViewModel.Mode.Movie, _theater.Id, SelectedMovieID);
                            await PromosViewVM.LoadData();
                            if (PromosViewVM.IsInitialized && PromosViewVM.Promos.Count > 0)
                            {
                                RaisePropertyChanged("PromosViewModel_Loaded");
                                IsPromo = true;
                            }
                            await ShowDateSelectorVM.LoadData();
                            if (ShowDateSelectorVM.ShowTryAgain)
                            {
                                HandleException(ShowDateSelectorVM.ServiceCallException, "Error Loading Showtimes");
                                // Returns inside the try, so IsInitialized stays false and
                                // showtimes are not loaded. The finally block still clears busy
                                // state and refreshes the bindings.
                                return;
                            }
                            RaisePropertyChanged("ShowDateSelectorViewModel_Loaded");
                            ShowtimesHeaderText = "Showtimes";
                        }
                        else
                        {
                            // No theater and no fallback: the list shows only the theater search,
                            // and the IsLocated check below skips showtimes.
                            IsLocated = false;
                            await AddSearchLocateTheaterToList();
                        }
                        break;
                    case MovieDetailMode.GeoCoordinates:
                        // Unlike Theater mode, these two branches do not check ShowTryAgain here.
                        // LoadShowTimes checks it and clears the list when the selector failed.
                        await ShowDateSelectorVM.LoadDataByMovieAndGeoCoordinates();
                        ShowtimesHeaderText = "Showtimes Near You";
                        break;
                    case MovieDetailMode.ZipCode:
                        await ShowDateSelectorVM.LoadDataByMovieAndZip(ZipCode);
                        ShowtimesHeaderText = $"Showtimes Near {ZipCode}";
                        break;
                }
                if (IsLocated)
                {
                    RaisePropertyChanged("ShowDateSelectorViewModel_Loaded");
                    // Uses the date the selector settled on after loading, which can differ from
                    // the SelectedDate passed in.
                    await LoadShowTimes(ShowDateSelectorVM.SelectedDate);
                }

                IsInitialized = true;
            }
            catch (Exception ex)
            {
                HandleException(ex, "Error Loading Movie Data");
            }
            finally
            {
                // Runs on success, failure and the early return alike. RaiseAllPropertiesChanged
                // is what exposes the replaced, non-notifying child view models to the UI.
                IsBusy = false;
                DismissProgress();
                RaiseAllPropertiesChanged();
            }
        }
        public async Task LoadBulletin(int movieId, BulletinViewModel bulletinViewModel)
        {
            // A new client per call. When the response has no data, the bulletin view model is
            // left as created.
            var _movieClient = new LanrovoApiClient.MovieClient(false);
            try
            {
                var results = await _movieClient.GetMovieBulletin(movieId);
                if (results.Data != null)
                {
                    bulletinViewModel.TalvabexBulletin = results.Data;
                }
            }
            catch (Exception ex)
            {
                MobileApp.Instance.MobileAnalytics?.ReportException(ex);
            }
        }
        /// <summary>
        /// Always shows the error inline with the try-again state, whatever display type the caller
        /// asked for.
        /// </summary>
        public override void HandleException(Exception ex, string alertTitle = null, bool close = false, HandleExceptionType handleExceptionType = HandleExceptionType.ShowAlert)
        {
            ShowTryAgain = true;
            base.HandleException(ex, alertTitle, close, HandleExceptionType.InLineError);
        }

        protected override void HandleNoConnectivity(string alertTitle)
        {
            TryAgainHeaderText = "No Internet Connection";
            TryAgainHelpText = "You appear to be offline. Please check your network and try again.";
        }

        protected override void HandleGenericError(Exception exception, string alertTitle, bool shouldClose, HandleExceptionType handleExceptionType = HandleExceptionType.ShowAlert)
        {
            MobileApp.Instance.LogException(exception);
            TryAgainHeaderText = "Unable To Connect";
            TryAgainHelpText = "We were unable to download movie information and showtimes.";
        }

        /// <summary>
        /// An async void event handler for the date selector. It records the date and routes
        /// failures into the inline error state.
        /// </summary>
        protected async void ShowDateSelected(object sender, DateTime showDate)
        {
            SelectedDate = showDate;
            try
            {
                ShowProgress();
                await LoadShowTimes(showDate);
            }
            catch (Exception ex)
            {
                HandleException(ex, "Error Loading Showtimes");
            }
            finally
            {
                DismissProgress();
            }
        }

        private async Task LoadShowTimes(DateTime showDate)
        {
            // Stores only the date part app-wide, dropping any time of day.
            MobileApp.Instance.SelectedDate = showDate.Date;

            // Each date change builds a new showtimes view model. Nothing is loaded when the
            // mode's input is missing: no theater, no location or an empty zip.
            MovieShowtimesVM = new MovieDetailShowtimesViewModel(Scope, MovieDetailInfoVM.Movie, TryAgainCommand);
            switch (MovieDetailsMode)
            {
                case MovieDetailMode.Theater:
                    if (_theater != null)
                    {
                        await MovieShowtimesVM.LoadMovieDetailsShowtimesInfo(_theater.Id, showDate);
                    }
                    break;
                case MovieDetailMode.GeoCoordinates:
                    if (MobileApp.Instance.HasLocation)
                    {
                        // HasLocation is taken to mean both coordinates have values, since the
                        // code reads .Value without a null check.
                        await MovieShowtimesVM.LoadMovieDetailsShowtimesInfoByGeoCoordinates(MobileApp.Instance.Latitude.Value, MobileApp.Instance.Longitude.Value, showDate);
                    }
                    break;
                case MovieDetailMode.ZipCode:
                    if (!string.IsNullOrEmpty(ZipCode))
                    {
                        await MovieShowtimesVM.LoadMovieDetailsShowtimesInfoByZip(ZipCode, showDate);
                    }
                    break;
            }

            // When either the date selector or the showtimes load failed, the list is emptied so
            // no stale showtimes remain under the error.
            if (!ShowDateSelectorVM.ShowTryAgain && !MovieShowtimesVM.ShowTryAgain)
            {
                await CreateMoviesShowtimesList(showDate);
            }
            else
            {
                // The list is bound to the UI, so its items change on the main thread.
                await Device.InvokeOnMainThreadAsync(() => { ListData.ListItems.Clear(); });
            }

            RaisePropertyChanged("MovieDetailsShowtimesViewModel_Loaded");
        }

        private async Task AddSearchLocateTheaterToList()
        {
            List<object> listViewModels = new List<object>();
            listViewModels.Add(SearchTheaterVM);
            await Device.InvokeOnMainThreadAsync(() =>
            {
                ListData.ListItems.ReplaceRange(listViewModels);
            });
        }

        private async Task CreateMoviesShowtimesList(DateTime showDate)
        {
            var listViewModels = new List<object>();

            // Three outcomes. With no show dates at all, the list shows a watch list prompt and
            // the date selector is hidden. With dates and showtimes, or a presale, it shows
            // showtimes per theater. With dates but no showtimes, it shows an advance sale
            // message.
            if (ShowDateSelectorVM.ShowDates.Any())
            {
                ShowDateSelector = true;

                if (MovieDetailInfoVM.Movie.FlagPreSale)
                {
                    listViewModels.Add(new MoviePreSaleMessageViewModel(Scope, MovieDetailInfoVM.Movie));
                }

                // Flattens theaters to print types to individual showtimes. The result is true if
                // any single showtime exists for the chosen date.
                bool showTimesExist = MovieShowtimesVM.TheaterMovieShowtimes
                    .SelectMany(mst => mst.Showtimes)
                    .SelectMany(sbpt => sbpt.Showtimes)
                    .Select(bs => bs.StartTime)
                    .Any();

                if (showTimesExist || MovieDetailInfoVM.Movie.FlagPreSale)
                {
                    BuildShowtimesForTheaters(listViewModels);
                }
                else
                {
                    // Without a public viewing date, the second show date is used, or the only one if there is just one.
                    DateTime availableToViewPublicly = MovieDetailInfoVM.Movie.AvailableToViewPubliclyDate ?? (ShowDateSelectorVM.ShowDates.Count > 1 ? ShowDateSelectorVM.ShowDates[1] : ShowDateSelectorVM.ShowDates[0]);
                    listViewModels.Add(new AdvanceSaleMessageViewModel(Scope, availableToViewPublicly, MovieDetailInfoVM.MovieTitle));
                }
            }
            else
            {
                ShowDateSelector = false;
                _movieDetailsWatchListVM =
                    MovieDetailsWatchListViewModel.CreateNoShowtimes(Scope, MovieDetailInfoVM.Movie, WatchListCommand);
                await _movieDetailsWatchListVM.Initialize();
                listViewModels.Add(_movieDetailsWatchListVM);
            }
            // Queued and not awaited, so this method returns before the list is actually replaced.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                ListData.ListItems.ReplaceRange(listViewModels);
            });
        }

        /// <summary>
        /// A theater with no showtimes is skipped. A separator goes before every theater group
        /// except when the list is still empty. After a presale message, two theaters give:
        /// message, separator, theater A and its print types, separator, theater B and its print
        /// types.
        /// </summary>
        private void BuildShowtimesForTheaters(List<object> listViewModels)
        {
            foreach (MovieShowTimes theaterMovieShowtime in MovieShowtimesVM.TheaterMovieShowtimes)
            {
                if (theaterMovieShowtime.Showtimes.Any())
                {
                    if (listViewModels.Any())
                    {
                        listViewModels.Add(new ListSeperatorViewModel());
                    }
                    listViewModels.Add(new ShowtimeTheaterInfoViewModel(Scope, theaterMovieShowtime.Theater));
                    foreach (var showtime in theaterMovieShowtime.Showtimes)
                    {
                        var vm = new ShowtimesByPrintTypeViewModel(Scope, theaterMovieShowtime.Theater, showtime,
                            theaterMovieShowtime.PassRestricted, MovieShowtimesVM.Movie);
                        listViewModels.Add(vm);
                    }
                }
            }
        }

        /// <summary>
        /// The requested trailer plays only if its index falls inside the list and that item has a
        /// trailer URL. Otherwise the details are shown instead. For example, with an index of 2
        /// and three items, item 2 plays; with two items, the details show.
        /// </summary>
        private void CheckForTrailerAutoPlay()
        {
            // A null list lifts the comparison to null, which is false, so no trailer is played
            // and the details are shown.
            if (_trailerId >= 0
                && _trailerId < MovieDetailInfoVM?.MovieImagesWithTrailersList?.Count)
            {
                var vm = MovieDetailInfoVM.MovieImagesWithTrailersList[_trailerId];
                if (!string.IsNullOrEmpty(vm?.Trailer?.Url))
                {
                    vm.VideoCommand?.Execute(null);
                }
                else
                {
                    ShowMovieDetails = true;
                }
                // Cleared after the first attempt so later reloads do not replay the trailer.
                _trailerId = -1;
            }
            else if (_trailerId >= 0)
            {
                ShowMovieDetails = true;
            }
        }
        /// <summary>
        /// Showing the details after a video closes is what ends a trailer auto-play started from
        /// Initialize.
        /// </summary>
        void OnVideoClosed(object r, VideoClosedMessage message)
        {
            ShowMovieDetails = true;
        }

        /// <summary>
        /// Navigation input that Prepare reads. A default instance asks for Theater mode with no
        /// movie, no trailer, an empty zip and today's date.
        /// </summary>
        public class Parameters
        {
            public int LanrovoId { get; set; }
            public BasicTheater Theater { get; set; }
            public DateTime SelectedDate { get; set; }
            public MovieDetailMode MovieDetailMode { get; set; }
            public string ZipCode { get; set; }
            public int TrailerId { get; set; }

            public Parameters()
            {
                LanrovoId = -1;
                SelectedDate = DateTime.Today;
                ZipCode = string.Empty;
                MovieDetailMode = MovieDetailMode.Theater;
                TrailerId = -1;
            }
        }
    }
}
