/*
 * Builds and refreshes the theatre home screen by assembling child view models for featured
 * movies, theatre info, bulletins, amenities, promos, a show-date selector and showtimes, then
 * flattening the showtimes into one list for display. Loads start from Initialize,
 * pull-to-refresh, the try-again command, or a change of the selected theatre. Each load first
 * fetches the selected theatre and then builds each section in a fixed order. Sort-order messages
 * and date selection rebuild only the showtime list. The view model holds messenger registrations
 * and event subscriptions, and Stop releases them along with its child view models.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Lanrovo.Mobile.Forms.Enums;
using Lanrovo.Mobile.Forms.Messages;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.Services.Iterable;
using Lanrovo.Mobile.Forms.Services.Teal;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using CommunityToolkit.Mvvm.Messaging;
using Autofac;
using Xamarin.Essentials;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class TheaterHomeViewModel : TalvabexViewModel, ITalvabexTabViewModel
    {

        private FeaturedMoviesViewModel _featuredMovies;
        private TheaterAmenitiesViewModel _theaterAmenities;
        private PromosViewModel _promos;
        private ShowDateSelectorViewModel _showDateSelector;
        private TheaterInfoViewModel _theaterInfo;
        private TheaterShowtimesViewModel _theaterShowtimes;
        private OfflineViewModel _offlineViewModel;
        private TheaterBulletinsViewModel _theaterBulletinsVM;
        private BulletinViewModel _topBulletinViewModel;
        private bool _showTheaterBulletin;
        private bool _theaterChanged;


        public ICommand PullRefreshCommand { get; }

        public enum ShowtimesMode
        {
            ShowtimesByMovie,
            MoviesByShowtime,
        }

        /// <summary>
        /// The constructor replaces this initial value with ShowtimesByMovie, so the movie-grouped
        /// layout is what a new instance shows first.
        /// </summary>
        private ShowtimesMode _currentShowtimesMode = ShowtimesMode.MoviesByShowtime;

        /// <summary>
        /// Read on every access, so each load picks its online or offline branch from the app mode
        /// at that moment.
        /// </summary>
        public bool IsOnline =>  MobileApp.Instance.Mode == MobileAppMode.Online;

        public FeaturedMoviesViewModel FeaturedMovies
        {
            get
            {
                return _featuredMovies;
            }
            set
            {
                SetProperty(ref _featuredMovies, value);
            }
        }

        public TheaterAmenitiesViewModel TheaterAmenities
        {
            get
            {
                return _theaterAmenities;
            }
            set
            {
                SetProperty(ref _theaterAmenities, value);
            }
        }

        public PromosViewModel Promos
        {
            get
            {
                return _promos;
            }
            set
            {
                SetProperty(ref _promos, value);
            }
        }

        public ShowDateSelectorViewModel ShowDateSelector
        {
            get
            {
                return _showDateSelector;
            }
            set
            {
                SetProperty(ref _showDateSelector, value);
            }
        }

        public TheaterInfoViewModel TheaterInfo
        {
            get
            {
                return _theaterInfo;
            }
            set
            {
                SetProperty(ref _theaterInfo, value);
            }
        }

        public TheaterShowtimesViewModel TheaterShowtimes
        {
            get
            {
                return _theaterShowtimes;
            }
            set
            {
                SetProperty(ref _theaterShowtimes, value);
            }
        }
        /// <summary>
        /// Only assigned by the offline branch of LoadDataHelper, so it stays null until a load
        /// runs while the app is not online.
        /// </summary>
        public OfflineViewModel OfflineViewModel
        {
            get => _offlineViewModel;
            private set => SetProperty(ref _offlineViewModel, value);
        }

        public TheaterBulletinsViewModel TheaterBulletinsVM
        {
            get => _theaterBulletinsVM;
            set => SetProperty(ref _theaterBulletinsVM, value);
        }

        public BulletinViewModel TopBulletinViewModel
        {
            get => _topBulletinViewModel;
            set => SetProperty(ref _topBulletinViewModel, value);
        }

        public bool ShowTheaterBulletin
        {
            get => _showTheaterBulletin;
            set => SetProperty(ref _showTheaterBulletin, value);
        }

        /// <summary>
        /// True only while a load triggered by a theatre change is running, which lets the view
        /// tell that reload apart from others.
        /// </summary>
        public bool TheaterChanged
        {
            get => _theaterChanged;
            set => SetProperty(ref _theaterChanged, value);
        }

        /// <summary>
        /// The subscriptions made here are undone in Stop, and the messenger handlers hold this
        /// instance weakly.
        /// </summary>
        public TheaterHomeViewModel(ILifetimeScope scope) : base(scope)
        {
            Title = "Theatre";
            InAppMessagePageName = "Theatre";
            ListData = new ListViewModel();
            _currentShowtimesMode = ShowtimesMode.ShowtimesByMovie;

            WeakReferenceMessenger.Default.Register<MovieSortOrderMessage>(this, OnMovieSortOrder);
            WeakReferenceMessenger.Default.Register<ShowtimesSortOrderMessage>(this, OnShowtimesSortOrder);
            PullRefreshCommand = SetupAsyncCommand(PullRefresh);

            MobileApp.Instance.SelectedTheaterChanged += OnSelectedTheaterChange;
            // TryAgainCommand is passed to most child view models, so their retry actions call
            // ReloadData and rebuild only the sections that need it.
            TryAgainCommand = SetupAsyncCommand(ReloadData);

            ShowTheaterBulletin = false;

        }

        /// <summary>
        /// The theatre-changed event may arrive on any thread, so the reload is marshalled to the
        /// main thread. TheaterChanged is set true before the full reload and false after it.
        /// </summary>
        private void OnSelectedTheaterChange(object sender, SelectedTheaterChangedArgs eventArgs)
        {
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                TheaterChanged = true;
                await LoadData();
                TheaterChanged = false;
            });
        }

        /// <summary>
        /// Online, this runs a full reload. Offline, it defers to the offline view's retry, which
        /// does nothing if OfflineViewModel was never created.
        /// </summary>
        public async Task PullRefresh()
        {
            try
            {
                if (IsOnline)
                {
                    await LoadData();
                }
                else
                {
                    OfflineViewModel?.TryAgainCommand.Execute(null);
                }
            }
            finally
            {
                // Cleared here as well so the refresh spinner stops even when the offline path
                // runs or the load throws.
                IsPullRefreshing = false;
            }
        }


        /// <summary>
        /// The message is ignored while a load is running or has failed (LoadDataHelper sets
        /// IsInitialized false and IsBusy true until it succeeds), because TheaterShowtimes and
        /// ShowDateSelector may be mid-rebuild then.
        /// </summary>
        private void OnShowtimesSortOrder(object r, ShowtimesSortOrderMessage msg)
        {
            if (IsInitialized && !IsBusy)
            {
                _currentShowtimesMode = ShowtimesMode.MoviesByShowtime;
                Analytics.MeasureEvent(AnalyticsEventIds.MoviesByShowtimeSelected);
                CreateMoviesShowtimesList(MobileApp.Instance.SelectedDate);
            }
        }
        /// <summary>
        /// Same guard as the showtime sort handler, but this switch back to movie grouping records
        /// no analytics event.
        /// </summary>
        private void OnMovieSortOrder(object r, MovieSortOrderMessage msg)
        {
            if (IsInitialized && !IsBusy)
            {
                _currentShowtimesMode = ShowtimesMode.ShowtimesByMovie;
                CreateMoviesShowtimesList(MobileApp.Instance.SelectedDate);
            }
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            Analytics.MeasureScreen(AnalyticsScreenNames.TheaterHome);
            await LoadData();
        }
        
        /// <summary>
        /// Wraps a full reload with a performance trace and breadcrumbs. Any exception that escapes
        /// LoadDataHelper is logged and swallowed here, so callers never see it.
        /// </summary>
        private async Task LoadData()
        {
            var trace = Performance.StartTrace(FirebasePerformanceCustomTrace.LoadTimeTheaterHome);
            try
            {
                MobileApp.Instance.LeaveBreadcrumb(BreadcrumbLevel.Level5, $"{nameof(TheaterHomeViewModel)}.{nameof(LoadData)} Start");
                await LoadDataHelper(true);
                MobileApp.Instance.LeaveBreadcrumb(BreadcrumbLevel.Level5, $"{nameof(TheaterHomeViewModel)}.{nameof(LoadData)} End");
                Performance.StopTrace(trace);

                // The page event is tracked only when theatre info exists, so it carries the
                // theatre id and name.
                if (TheaterInfo?.Theater != null)
                {
                    var extraData = new Dictionary<string, object>();
                    extraData.SafeAdd("theatre_id", TheaterInfo.Theater.Id);
                    extraData.SafeAdd("theatre_name", TheaterInfo.Theater.Name);
                    base.TrackTealiumPageEvents(extraData);
                }

            }
            catch (Exception ex)
            {
                MobileApp.Instance?.LogException(ex);
            }
        }

        /// <summary>
        /// Runs a partial reload. With shouldLoadAll false, sections that already loaded are kept
        /// and only missing or failed ones are rebuilt.
        /// </summary>
        private async Task ReloadData()
        {
            await LoadDataHelper(false);
        }

        /// <summary>
        /// Order matters here. The theatre record is fetched first because every section is built
        /// from the selected theatre. Featured movies are created early but loaded last. The date
        /// selector must exist before showtimes read its selected date. Example with shouldLoadAll
        /// false: if FeaturedMovies shows try-again and TheaterInfo exists, featured movies are
        /// rebuilt and loaded while theatre info is kept. Bulletins are rebuilt on every online
        /// call.
        /// </summary>
        public async Task LoadDataHelper(bool shouldLoadAll)
        {
            if (IsOnline)
            {
                try
                {
                    var sw = Stopwatch.StartNew();
                    // Resetting these flags means a failed load leaves IsInitialized false, which
                    // keeps the sort handlers disabled until a later load succeeds.
                    ShowTheaterBulletin = false;
                    ShowTryAgain = false;
                    IsPullRefreshing = true;
                    IsInitialized = false;
                    IsBusy = true;

                    // Must load CORE theater data first
                    MobileApp.Instance.SelectedDate = DateTime.Today;
                    // Uses the id of the currently selected theatre and stores the fresh record
                    // back as the selected theatre before any section reads it.
                    var response = await new TheaterClient().GetAsync(MobileApp.Instance.SelectedTheater.Id);
                    MobileApp.Instance.SetSelectedTheater(response.Data, true);
                    TealiumService.SetTheater(false);
                    var selectedTheater = MobileApp.Instance.SelectedTheater;
                    var selectedTheaterId = selectedTheater.Id;
                    // Computed once and reused further down, so featured movies are loaded only if
                    // they were rebuilt here.
                    var shouldLoadFeaturedMovies = shouldLoadAll || FeaturedMovies == null || FeaturedMovies.ShowTryAgain;
                    if (shouldLoadFeaturedMovies)
                    {
                        FeaturedMovies?.Stop();
                        FeaturedMovies = new FeaturedMoviesViewModel(Scope, selectedTheater, TryAgainCommand, false);
                        // Only starts preloading. The matching LoadData call runs after the
                        // showtimes so it does not delay the sections above it.
                        FeaturedMovies.PreLoadTrendingMoviesData();
                    }
                    if (shouldLoadAll || TheaterInfo == null)
                    {
                        TheaterInfo?.Stop();
                        var iterableService = Scope.Resolve<IIterable>();
                        TheaterInfo = new TheaterInfoViewModel(Scope, selectedTheater, iterableService);
                        // Theatre info is rebuilt only on a full load or when missing, so the
                        // tracking event fires once per such rebuild.
                        TheaterInfo.IterableTrackEventCommand.Execute(null);
                    }

                    TheaterBulletinsVM?.Stop();
                    TheaterBulletinsVM = new TheaterBulletinsViewModel(Scope, selectedTheaterId, TryAgainCommand);
                    await TheaterBulletinsVM.LoadData();

                    TopBulletinViewModel?.Stop();
                    TopBulletinViewModel = new BulletinViewModel(Scope, TryAgainCommand);
                    // Each bulletin is assigned to TopBulletinViewModel in turn until one reports
                    // ShowBulletin. The view model keeps the first showable bulletin, or the last
                    // one checked if none is showable. If there are no bulletins,
                    // ShowTheaterBulletin stays false from the reset above.
                    if (TheaterBulletinsVM.TheaterBulletins.Count > 0)
                    {
                        var showBulletin = false;

                        foreach (var bulletin in TheaterBulletinsVM.TheaterBulletins)
                        {
                            TopBulletinViewModel.TalvabexBulletin = bulletin;
                            if (TopBulletinViewModel.ShowBulletin)
                            {
                                showBulletin = true;
                                break;
                            }
                        }

                        ShowTheaterBulletin = showBulletin;
                    }

                    if (shouldLoadAll || TheaterAmenities == null || TheaterAmenities.ShowTryAgain)
                    {
                        TheaterAmenities?.Stop();
                        TheaterAmenities = new TheaterAmenitiesViewModel(Scope, selectedTheaterId, TryAgainCommand);
                        await TheaterAmenities.LoadAmenities(selectedTheater);
                    }

                    if (shouldLoadAll || Promos == null)
                    {
                        Promos?.Stop();
                        Promos = new PromosViewModel(Scope, PromosViewModel.Mode.Theater, selectedTheaterId);
                        await Promos.LoadData();
                    }

                    if (shouldLoadAll || ShowDateSelector == null)
                    {
                        // The old selector's handler is detached before it is stopped, so a stale
                        // selector cannot trigger a showtime reload.
                        if(ShowDateSelector != null)
                        {
                            ShowDateSelector.ShowDateSelected -= ShowDateSelected;
                            ShowDateSelector.Stop();
                        }
                        ShowDateSelector = new ShowDateSelectorViewModel(Scope, ShowDateSelectorViewModel.Mode.Theater, selectedTheater, null, DateTime.Today);
                        // Raised before the selector loads, so the view can bind to the new
                        // instance early. The date handler is attached only after LoadData
                        // completes.
                        RaisePropertyChanged("ShowDateSelectorViewModel_Loaded");
                        await ShowDateSelector.LoadData();
                        ShowDateSelector.ShowDateSelected += ShowDateSelected;

                    }

                    if (shouldLoadAll || TheaterShowtimes == null || TheaterShowtimes.ShowTryAgain)
                    {
                        // ShowDateSelector cannot be null here, because the block above creates it
                        // whenever it is missing.
                        await ReloadTheaterShowtimes(ShowDateSelector.SelectedDate);
                    }

                    if (shouldLoadFeaturedMovies)
                    {
                        await FeaturedMovies.LoadData();
                    }

                    sw.Stop();
                    Tracer.TraceDebug(GetType().Name, $"LoadData: took {sw.ElapsedMilliseconds} ms");
                    IsInitialized = true;
                }
                catch (AppVersionNotSupportedException)
                {
                    await SetMainPage<NewVersionViewModel>();
                }
                catch (Exception ex)
                {
                    HandleException(ex);
                }
                finally
                {
                    IsBusy = false;
                    IsPullRefreshing = false;
                    // Runs on success and failure, so the UI always leaves the busy state and
                    // rebinds to whichever child view models exist.
                    RaiseAllPropertiesChanged();
                }
            }
            else
            {
                // Offline loads touch no online sections. They only provide the view model that
                // drives the offline screen and its retry.
                OfflineViewModel = new OfflineViewModel(Scope);
            }

        }

        /// <summary>
        /// An async void event handler, so every exception must be caught here. Errors are reported
        /// with a showtimes-specific message and the progress overlay is always dismissed.
        /// </summary>
        private async void ShowDateSelected(object sender, DateTime showDate)
        {
            ShowProgress("Loading ...");
            try
            {
                // Only the date part is stored, so a time component in the event argument does not
                // leak into the shared selected date.
                MobileApp.Instance.SelectedDate = showDate.Date;
                await ReloadTheaterShowtimes(showDate);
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

        /// <summary>
        /// Each call discards the previous showtimes view model and builds a new one for the
        /// currently selected theatre. The list is rebuilt only after its data loads.
        /// </summary>
        private async Task ReloadTheaterShowtimes(DateTime showDate)
        {
            TheaterShowtimes?.Stop();
            TheaterShowtimes = new TheaterShowtimesViewModel(Scope, MobileApp.Instance.SelectedTheater, TryAgainCommand);
            await TheaterShowtimes.LoadTheaterInfo(showDate);
            CreateMoviesShowtimesList(showDate);
            RaisePropertyChanged("TheaterShowtimesViewModel_Loaded");
        }

        /// <summary>
        /// Rebuilds the whole list for the current mode. Errors are handled here, so sort messages
        /// and reloads do not throw from this call.
        /// </summary>
        private void CreateMoviesShowtimesList(DateTime showDate)
        {
            try
            {
                var listViewModels = new List<object>();
                if (_currentShowtimesMode == ShowtimesMode.ShowtimesByMovie)
                {
                    AddShowtimesByMovie(listViewModels, showDate);
                }
                else
                {
                    AddShowtimesByShowtime(listViewModels, showDate);
                    // In showtime mode the selector also gets a fresh collection of hourly start
                    // times. Movie mode leaves the selector's times unchanged.
                    ShowDateSelector.ShowTimes = new System.Collections.ObjectModel.ObservableCollection<DateTime>(TheaterShowtimes.ShowtimesByHour);
                    
                    MakeThreadSafe(ShowDateSelector.ShowTimes);
                }

                // The spacer is added only when there are rows, so an empty day yields an empty
                // list.
                if (listViewModels.Any())
                {
                    listViewModels.Insert(0, new SpacerViewModel()); // Top padding for screen
                }
                // Swaps the list contents in one call, replacing rows from the previous date or
                // mode.
                ListData.ListItems.ReplaceRange(listViewModels);
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        /// <summary>
        /// Unsubscribes before stopping the children. Any failure is handled, and base.Stop still
        /// runs afterward.
        /// </summary>
        public override void Stop()
        {
            try
            {
                WeakReferenceMessenger.Default.UnregisterAll(this);
                MobileApp.Instance.SelectedTheaterChanged -= OnSelectedTheaterChange;
                if (ShowDateSelector != null)
                {
                    ShowDateSelector.ShowDateSelected -= ShowDateSelected;
                }
                _featuredMovies?.Stop();
                _theaterAmenities?.Stop();
                _promos?.Stop();
                _showDateSelector?.Stop();
                _theaterInfo?.Stop();
                _theaterShowtimes?.Stop();
                _offlineViewModel?.Stop();
                _theaterBulletinsVM?.Stop();
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            base.Stop();
        }

        /// <summary>
        /// Scans rows in list order and returns the first showtime row starting at or after the
        /// given time. Rows of other types are skipped, and null is returned if no row qualifies.
        /// </summary>
        public MovieShowtimeViewModel FindFirstShowtimePosition(DateTime selectedDateTime)
        {
            foreach (var item in ListData.ListItems)
            {
                if (item is MovieShowtimeViewModel)
                {
                    var showtime = item as MovieShowtimeViewModel;
                    if (showtime.Showtime.StartTime.CompareTo(selectedDateTime) >= 0)
                    {
                        return showtime;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Copies the prebuilt showtime rows in their existing order. A null collection adds
        /// nothing.
        /// </summary>
        private void AddShowtimesByShowtime(List<object> listViewModels, DateTime showDate)
        {
            if (TheaterShowtimes.MoviesByShowtimeViewModels != null)
            {
                foreach (var movieShowtime in TheaterShowtimes.MoviesByShowtimeViewModels)
                {
                    listViewModels.Add(movieShowtime);
                }
            }
        }


        /// <summary>
        /// For each movie it adds a header row, an optional pre-sale notice, and an optional
        /// buy-x-get-y promo taken from the movie's first showtime entry. It then adds a single VR
        /// row or one row per print type, followed by a separator. Example: movies A and B give A,
        /// A's rows, separator, B, B's rows, with no separator after B.
        /// </summary>
        private void AddShowtimesByMovie(List<object> listViewModels, DateTime showDate)
        {
            foreach (var movie in TheaterShowtimes.Movies)
            {
                var movieViewModel = MovieViewModel.FromBasicMovie(Scope, movie, showDate);
                listViewModels.Add(movieViewModel);

                // Showtime entries are matched to movies by comparing MovieId with the movie's
                // LanrovoId.
                var showtimesForMovie = TheaterShowtimes.ShowtimesByMovieIds.Where(st => st.MovieId == movie.LanrovoId).ToList();

                if(movie.FlagPreSale)
                    listViewModels.Add(new MoviePreSaleMessageViewModel(Scope, movie));

                if (showtimesForMovie.Count > 0 && showtimesForMovie[0].BxGyPromo != null)
                    listViewModels.Add(new BxGyPromoViewModel(Scope, showtimesForMovie[0].BxGyPromo));

                // Virtual-reality movies get one row built from the selected date instead of
                // per-print-type showtime rows.
                if (movie.FlagVirtualReality)
                {
                    listViewModels.Add(new MovieVRShowtimeViewModel(Scope, movie.LanrovoId, MobileApp.Instance.SelectedTheater, MobileApp.Instance.SelectedDate.Date));
                }
                else
                {
                    foreach (var movieShowtime in showtimesForMovie)
                    {
                        foreach (var showtimeByPrintType in movieShowtime.ShowtimesByPrintType)
                        {
                            var showtimesByPrintTypeViewModel = new ShowtimesByPrintTypeViewModel(Scope,
                                MobileApp.Instance.SelectedTheater, showtimeByPrintType, movieShowtime.PassRestricted, movie);
                            listViewModels.Add(showtimesByPrintTypeViewModel);
                        }
                    }
                }

                if (movie != TheaterShowtimes.Movies.Last())
                {
                    listViewModels.Add(new ListSeperatorViewModel());
                }
            }
        }

        /// <summary>
        /// Groups showtimes by start-hour label, keeping the order in which each label first
        /// appears. With the current culture, 7:30 PM and 7:05 PM both give "7 pm" and share a
        /// group. The label ignores the date, so the same hour on different days also lands in one
        /// group.
        /// </summary>
        public List<ShowtimeGroup> GroupByStartHour(IEnumerable<MovieShowtimeViewModel> movieShowtimeViewModels)
        {
            var listViewModels = new List<ShowtimeGroup>();
            foreach (var route in movieShowtimeViewModels)
            {
                var hourLabel = route.Showtime.StartTime.ToString("h tt").ToLowerInvariant();
                var group = listViewModels.FirstOrDefault(x => x.Key == hourLabel);
                if (group != null)
                {
                    group.Add(route);
                    continue;
                }

                group = new ShowtimeGroup(hourLabel, new List<MovieShowtimeViewModel>());
                group.Add(route);
                listViewModels.Add(group);
            }

            return listViewModels;
        }

        /// <summary>
        /// Any exception from the analytics call is swallowed, so tracking a screen view never
        /// breaks navigation.
        /// </summary>
        public void TrackAnalytics()
        {
            try
            {
                Analytics.MeasureScreen(AnalyticsScreenNames.TheaterHome);
            }
            catch { }
        }

        public void GoToTag(string tag)
        {
        }
    }
}
