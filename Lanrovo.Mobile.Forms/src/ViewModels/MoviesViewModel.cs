/*
 * Drives the movies tab: it loads the category list, selects the first category, and fetches that
 * category's movies by one of three search modes. The modes are by zip code, by device
 * coordinates, or with no location. The result is then filtered by the chosen chips and sorted
 * into MoviesForCategory. Zip code and location messages switch the mode and refetch. The
 * sort/filter screen sends its choices back through UpdateFilters, and tapping a chip removes that
 * filter. The last server result is kept unfiltered, so filter, sort and chip changes are
 * reapplied without a new request. Stop undoes the subscriptions made in the constructor and in
 * Initialize.
 */
using Autofac;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Lanrovo.Mobile.Forms.Enums;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.Messages;
using Lanrovo.Mobile.Forms.Models;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.Views;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public partial class MoviesViewModel : TalvabexViewModel, ITalvabexTabViewModel
    {
        #region Properties
        /// <summary>
        /// Set only by LoadMoviesByZipCode. It is read by the zip code fetch, the movie detail
        /// parameters, the zip chip label and the empty-result text.
        /// </summary>
        [ObservableProperty]
        string? _zipCode;

        /// <summary>
        /// The server list for the selected category before any filtering. ChipTapped and
        /// UpdateFilters refilter a copy of it instead of calling the server again.
        /// </summary>
        [ObservableProperty]
        List<MovieMetaData> _unfilteredMoviesForCategory = new List<MovieMetaData>();

        [ObservableProperty]
        LocateSearchTheatersViewModel? _locateSearchViewModel;

        [ObservableProperty]
        FeaturedScrollerViewModel? _featuredScrollerViewModel;

        [ObservableProperty]
        RecommendedMoviesViewModel? _recommendedMoviesViewModel;

        /// <summary>
        /// Chooses which fetch GetMoviesForSelectdCategory runs, which location chip appears and
        /// which mode the detail parameters carry. GetMoviesUnlocatedAsync resets it to Unlocated.
        /// </summary>
        [ObservableProperty]
        MovieDetailMode _searchMode = MovieDetailMode.Unlocated;

        [ObservableProperty]
        ObservableCollection<string>? _categories = new ObservableCollection<string>();

        [ObservableProperty]
        string? _selectedCategory;

        [ObservableProperty]
        ObservableCollection<MovieMetaData>? _moviesForCategory = new ObservableCollection<MovieMetaData>();

        [ObservableProperty]
        bool _loadError = false;

        [ObservableProperty]
        bool _isLoggedIn = false;

        /// <summary>
        /// Read by FilterAndSortMovieData and handed to the filter screen. It is only changed when
        /// that screen calls UpdateFilters.
        /// </summary>
        SortType _movieSortType;

        [ObservableProperty]
        DismissiblePushNotificationPromptViewModel _dismissiblePushNotificationPromptViewModel;

        [ObservableProperty]
        string _moviesHeaderText = "Browse Movies";

        [ObservableProperty]
        string? _noMoviesForCategoryText;

        [ObservableProperty]
        bool _showNoMoviesForCategoryText;

        /// <summary>
        /// Set by GoToTag to the index of the matched category before that category is loaded.
        /// </summary>
        [ObservableProperty]
        int _autoScrollToIndex;

        /// <summary>
        /// The load Initialize started. A tag waits for it, as a link can open the tab before its
        /// categories are in.
        /// </summary>
        Task _initialLoad = Task.CompletedTask;

        /// <summary>
        /// The same two chip instances are added and removed each time, so Remove in
        /// AddLocationFilter and ChipTapped finds them. The zip chip's DisplayName is rewritten for
        /// each zip code.
        /// </summary>
        Item _zipCodeFilterChip = new Item { Value = "zipcode"};
        Item _coordinatesFilterChip = new Item { Value = "coordinates", DisplayName = "Near You" };

        /// <summary>
        /// UpdateFilters puts at most one location chip first, then the filter items.
        /// AddLocationFilter appends the location chip after existing items.
        /// </summary>
        [ObservableProperty]
        ObservableCollection<Item>? _chips;

        /// <summary>
        /// The filter categories chosen on the sort/filter screen; the rating, genre and format
        /// filters all read them.
        /// </summary>
        [ObservableProperty]
        List<FilterCategory>? _chipCategories;

        /// <summary>
        /// Picks the icon for the current theme; SelectedThemeChanged re-raises it so bindings pick
        /// up a theme switch.
        /// </summary>
        public string FilterIconSVGImageSource
        {
            get
            {
                if (App.Current?.SelectedTheme == AppTheme.Light)
                {
                    return "resource://Lanrovo.Mobile.Forms.Images.ic_filter_1.svg?assembly=Lanrovo.Mobile.Forms";
                }
                else
                {
                    return "resource://Lanrovo.Mobile.Forms.Images.ic_filter_2.svg?assembly=Lanrovo.Mobile.Forms";
                }
            }
        }
        public string CloseIconSVGImageSource
        {
            get
            {
                if (App.Current?.SelectedTheme == AppTheme.Light)
                {
                    return "resource://Lanrovo.Mobile.Forms.Images.filter_chip_close_1.svg?assembly=Lanrovo.Mobile.Forms";
                }
                else
                {
                    return "resource://Lanrovo.Mobile.Forms.Images.filter_chip_close_2.svg?assembly=Lanrovo.Mobile.Forms";
                }
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Builds the child view models and makes the four collections thread-safe, so later edits
        /// from background continuations can be bound. It also subscribes to theme, life cycle, zip
        /// code and location events.
        /// </summary>
        public MoviesViewModel(ILifetimeScope scope) : base(scope)
        {
            Title = "Movies";
            InAppMessagePageName = "Movies";
            LocateSearchViewModel = new LocateSearchTheatersViewModel(scope);
            FeaturedScrollerViewModel = new FeaturedScrollerViewModel(scope);
            RecommendedMoviesViewModel = new RecommendedMoviesViewModel(scope);
            // The try-again button reruns the full LoadData sequence.
            TryAgainCommand = SetupAsyncCommand(LoadData);

            // App.Current keeps this handler, and so this view model, referenced until Stop
            // removes it.
            App.Current.SelectedThemeChanged += SelectedThemeChanged;
            ChipCategories = new List<FilterCategory>();
            Chips = new ObservableCollection<Item>();
            MakeThreadSafe(Chips);
            MakeThreadSafe(ChipCategories);
            MakeThreadSafe(Categories);
            MakeThreadSafe(MoviesForCategory);

            // These registrations last until Stop calls UnregisterAll.
            WeakReferenceMessenger.Default.Register<AppLifeCycleEventMessage>(this, OnAppLifeCycleEvent);

            WeakReferenceMessenger.Default.Register<ZipCodeUpdatedMessage>(this, async (r, zipCodeUpdatedMessage) =>
            {
                await OnZipCodeUpdated(zipCodeUpdatedMessage.ZipCode);
            });

            WeakReferenceMessenger.Default.Register<LocationUpdatedMessage>(this, async (r, locationUpdateMessage) =>
            {
                await OnLocationUpdated(locationUpdateMessage);
            });

            AutoTrackTealiumPageView = true;
        }

        /// <summary>
        /// The argument is not read; LoadMoviesByCoordinates takes the coordinates from
        /// MobileApp.Instance.
        /// </summary>
        protected async Task OnLocationUpdated(object sender)
        {
            try
            {
                await LoadMoviesByCoordinates();
            }
            catch (Exception ex)
            {
                MobileApp.Instance?.LogException(ex);
            }
        }

        protected async Task OnZipCodeUpdated(string zipCode)
        {
            try
            {
                // A null or empty zip code is ignored and the current search mode stays.
                if (!string.IsNullOrEmpty(zipCode))
                {
                    await LoadMoviesByZipCode(zipCode);
                }
            }
            catch (Exception ex)
            {
                MobileApp.Instance?.LogException(ex);
            }
        }
        #endregion

        #region Overrides
        /// <summary>
        /// IsInitialized is false while loading and is set back to true in finally, even if loading
        /// throws. The RefreshMessage handler and the login event are hooked only after the initial
        /// load has been awaited.
        /// </summary>
        public override async Task Initialize()
        {
            try
            {
                IsInitialized = false;
                await base.Initialize();
                // _initialLoad is assigned before it is awaited, so GoToTag calls made during
                // loading wait on this same task. LoadData and the push prompt check start
                // together.
                await (_initialLoad = Task.WhenAll(LoadData(), CheckPushNotificationSettings()));

                WeakReferenceMessenger.Default.Register<RefreshMessage>(this, async (r, msg) =>
                {
                    if (msg.RefreshFlag == RefreshFlag.PushNotificationSettingChanged)
                    {
                        await DismissiblePushNotificationPromptViewModel?.Initialize();
                    }
                });

                Account.Instance.LoginStateChanged += Instance_LoginStateChanged;
            }
            finally
            {
                IsInitialized = true;
            }
        }

        /// <summary>
        /// Chooses the panel to fill. If the user is logged in and the setting is on, recommended
        /// movies are fetched, and the featured scroller is initialized only when the recommended
        /// panel stays hidden. Otherwise the featured scroller is always used. Errors are logged
        /// but do not set LoadError.
        /// </summary>
        public async Task LoadRecommendedMoviesViewModel()
        {
            try
            {
                IsBusy = true;

                if (Account.Instance.IsLoggedIn && MobileApp.Instance.Settings.EnableRecommendedMovies)
                {
                    // During a pull-to-refresh, the customer movie scroller is fetched again
                    // first, and its result is discarded, before recommendations are requested.
                    if (IsPullRefreshing)
                    {
                        _ = await Account.Instance.GetCustomerMovieScroller();
                    }
                    
                    await RecommendedMoviesViewModel!.GetRecommendedMovies(TargetPage.HomePage);

                    if (!RecommendedMoviesViewModel.ShowRecommendedMoviePanel)
                    {
                        await FeaturedScrollerViewModel!.Initialize();
                    }                    
                }
                else
                {
                    await FeaturedScrollerViewModel!.Initialize();                    
                }
            }
            catch (Exception e)
            {
                MobileApp.Instance.LogException(e);
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// When the app resumes, the prompt card is re-evaluated, because the push permission may
        /// have changed outside the app.
        /// </summary>
        protected void OnAppLifeCycleEvent(object r, AppLifeCycleEventMessage message)
        {
            if (message.EventThatHappened == AppLifeCycleEvent.OnResume)
            {
                DismissiblePushNotificationPromptViewModel?.RefreshCardVisibility();
            }
        }

        public override void Stop()
        {
            base.Stop();
            WeakReferenceMessenger.Default.UnregisterAll(this);
            FeaturedScrollerViewModel?.Stop();
            DismissiblePushNotificationPromptViewModel?.Stop();
            RecommendedMoviesViewModel?.Stop();
            Account.Instance.LoginStateChanged -= Instance_LoginStateChanged;
            App.Current.SelectedThemeChanged -= SelectedThemeChanged;
            LocateSearchViewModel?.Stop();
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// The steps run in order: categories, first category, its movies, recommended panel, push
        /// prompt, then login-dependent state. GetMoviesForSelectdCategory handles its own errors,
        /// so a failed movie fetch sets LoadError but the later steps still run. Any other
        /// exception stops the sequence at that step and goes to HandleException. The performance
        /// trace is stopped only on the success path.
        /// </summary>
        public async Task LoadData()
        {
            try
            {
                var loadTimeMoviesTabCustomTrace = Performance.StartTrace(FirebasePerformanceCustomTrace.LoadTimeMoviesTab);

                MobileApp.Instance.LeaveBreadcrumb(BreadcrumbLevel.Level5, $"{nameof(MoviesViewModel)}.{nameof(LoadData)} Start");
                IsBusy = true;
                // Clears the previous error state so a retry starts without the error view.
                ServiceCallException = null;
                LoadError = false;
                await GetMovieCategories();
                // GetMovieCategories already selects the first category when data arrives. This
                // line also covers a response without data by selecting the first of the
                // categories already held.
                SelectedCategory = (Categories?.FirstOrDefault());
                await GetMoviesForSelectdCategory();
                await LoadRecommendedMoviesViewModel();
                await CheckPushNotificationSettings();
                LoginChangeUpdate();
                IsInitialized = true;
                MobileApp.Instance.LeaveBreadcrumb(BreadcrumbLevel.Level5, $"{nameof(MoviesViewModel)}.{nameof(LoadData)} End");

                Performance.StopTrace(loadTimeMoviesTabCustomTrace);
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Creates the prompt view model once, resolving its helper from the lifetime scope, and
        /// initializes it on every call. ConfigureAwait(true) resumes on the captured context,
        /// which the property updates after it rely on.
        /// </summary>
        public async Task CheckPushNotificationSettings()
        {
            if (DismissiblePushNotificationPromptViewModel == null)
            {
                var pushNotificationHelper = Scope.Resolve<IPushNotificationHelper>();
                DismissiblePushNotificationPromptViewModel = new DismissiblePushNotificationPromptViewModel(Scope, pushNotificationHelper);
            }

            await (DismissiblePushNotificationPromptViewModel?.Initialize()).ConfigureAwait(true);
        }

        /// <summary>
        /// Changes the category and refetches using whatever search mode is current.
        /// </summary>
        public async Task LoadMoviesForSelectedCategory(string category)
        {
            try
            {
                IsBusy = true;
                SelectedCategory = category;
                await GetMoviesForSelectdCategory();
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Switches to zip code mode and updates the header and location chip before fetching, so
        /// the chip and header appear even if the fetch fails. Failures go to HandleException.
        /// </summary>
        public async Task LoadMoviesByZipCode(string zipCode)
        {
            try
            {
                SearchMode = MovieDetailMode.ZipCode;
                ZipCode = zipCode;
                MoviesHeaderText = $"Movies Near {zipCode}";
                AddLocationFilter();
                await GetMoviesByZipCodeAsync();
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        /// <summary>
        /// Same sequence as the zip code variant, but in coordinate mode with a fixed header.
        /// </summary>
        public async Task LoadMoviesByCoordinates()
        {
            try
            {
                SearchMode = MovieDetailMode.GeoCoordinates;
                MoviesHeaderText = "Movies Near You";
                AddLocationFilter();
                await GetMoviesByCoordinatesAsync();
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        /// <summary>
        /// Refills the existing Categories instance in place, which keeps the thread-safe setup
        /// from the constructor. A response without data keeps the old list, and the change
        /// notification is raised either way.
        /// </summary>
        public async Task GetMovieCategories()
        {
            var response = await new MoviesClient().GetMovieCategoriesAsync();

            if (response.Data != null)
            {
                Categories!.Clear();
                foreach (string category in response.Data)
                {
                    Categories.Add(category);
                }

                SelectedCategory = Categories.FirstOrDefault();
            }
            RaisePropertyChanged(nameof(Categories));
        }

        #endregion

        #region Movies
        /// <summary>
        /// Dispatches on SearchMode; any mode other than ZipCode or GeoCoordinates falls back to
        /// the unlocated fetch. Exceptions are handled here, so callers carry on.
        /// </summary>
        private async Task GetMoviesForSelectdCategory()
        {
            try
            {
                switch (SearchMode)
                {
                    case MovieDetailMode.ZipCode:
                        await GetMoviesByZipCodeAsync();
                        break;

                    case MovieDetailMode.GeoCoordinates:
                        await GetMoviesByCoordinatesAsync();
                        break;

                    default:
                        await GetMoviesUnlocatedAsync();
                        break;
                }

                RaisePropertyChanged(nameof(MoviesForCategory));
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        private async Task GetMoviesByZipCodeAsync()
        {
            // Uses the current ZipCode and SelectedCategory. A response without data leaves both
            // the cached and the shown lists unchanged.
            var response = await new MoviesClient().GetMoviesByZipAndCategoryAsync(ZipCode!, SelectedCategory!);
            if (response.Data != null)
            {
                UnfilteredMoviesForCategory = response.Data.MovieMetaDataList!;
                FilterAndSortMovieData(response.Data.MovieMetaDataList);
            }
        }

        private async Task GetMoviesByCoordinatesAsync()
        {            
            var moviesClient = new MoviesClient();
            BaseResponse<Movies>? response = null;

            // With no GPS fix, -1 is sent for both latitude and longitude instead of a real
            // position.
            float latitude = MobileApp.Instance.HasGpsLocation ? MobileApp.Instance.Latitude!.Value : -1;
            float longitude = MobileApp.Instance.HasGpsLocation ? MobileApp.Instance.Longitude!.Value : -1;

            response = await moviesClient.GetMoviesByGeoCoordinatesAndCategoryAsync(latitude, longitude, SelectedCategory!);
            if (response.Data != null)
            {
                UnfilteredMoviesForCategory = response.Data.MovieMetaDataList!;
                FilterAndSortMovieData(response.Data.MovieMetaDataList);
            }
        }

        /// <summary>
        /// Also resets the header to "Browse Movies" and the mode to Unlocated before looking at
        /// the response. Removing a location chip therefore returns the tab to browse mode even if
        /// no data comes back.
        /// </summary>
        private async Task GetMoviesUnlocatedAsync()
        {
            var moviesClient = new MoviesClient();
            BaseResponse<Movies>? response = null;
            response = await moviesClient.GetMoviesByCategoryAsync(SelectedCategory!);
            MoviesHeaderText = "Browse Movies";
            SearchMode = MovieDetailMode.Unlocated;
            if (response.Data != null)
            {
                _unfilteredMoviesForCategory = response.Data.MovieMetaDataList!;
                FilterAndSortMovieData(response.Data.MovieMetaDataList);
            }
        }
        #endregion

        #region Sort/Filter        
        /// <summary>
        /// Opens the sort/filter screen with the current chips and sort. If this page is already
        /// inside modal navigation it pushes normally; otherwise it opens a new modal. The screen
        /// returns its choices through UpdateFilters.
        /// </summary>
        [RelayCommand]
        async Task SortFilter()
        {
            try
            {
                var param = GetFilterParameters();

                if (InModalNavigation)
                {
                    await Navigate<SortFilterMoviesViewModel, SortFilterMoviesViewModel.Parameters>(param, true);
                }
                else
                {
                    await NavigateModal<SortFilterMoviesViewModel, SortFilterMoviesViewModel.Parameters>(param, true);
                }
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
        }
        #endregion

        #region Tapped and Navigation

        [RelayCommand]
        async Task MovieItemTapped(MovieMetaData movie)
        {
            MovieDetailViewModel.Parameters passObject = SetupMovieDetailParameters(movie);

            await Navigate<MovieDetailViewModel, MovieDetailViewModel.Parameters>(passObject, true);
        }

        /// <summary>
        /// Maps the search mode onto the detail parameters. Zip code mode passes the zip, and
        /// coordinate mode passes only the mode. Unlocated passes a theater and Theater mode when
        /// the app has a selected theater; otherwise only the id is set.
        /// </summary>
        private MovieDetailViewModel.Parameters SetupMovieDetailParameters(MovieMetaData movie)
        {
            MovieDetailViewModel.Parameters passObject = new MovieDetailViewModel.Parameters
            {
                LanrovoId = movie.LanrovoId!
            };

            if (SearchMode == MovieDetailMode.ZipCode)
            {
                passObject.ZipCode = ZipCode;
                passObject.MovieDetailMode = MovieDetailMode.ZipCode;
            }
            else if (SearchMode == MovieDetailMode.GeoCoordinates)
            {
                passObject.MovieDetailMode = MovieDetailMode.GeoCoordinates;
            }
            else
            {
                if (MobileApp.Instance.SelectedTheater != null)
                {
                    passObject.Theater = MobileApp.Instance.SelectedTheater;
                    passObject.MovieDetailMode = MovieDetailMode.Theater;
                }
            }

            return passObject;
        }

        /// <summary>
        /// IsPullRefreshing is cleared only after the whole reload. LoadRecommendedMoviesViewModel
        /// reads it during the reload to decide whether to refresh the customer scroller.
        /// </summary>
        [RelayCommand]
        public async Task PullRefresh()
        {
            try
            {
                await LoadData();
            }
            finally
            {
                IsPullRefreshing = false;
            }
        }


        /// <summary>
        /// Null items are ignored. The popup gets the same detail parameters as a normal tap, so
        /// any navigation from it keeps the current search mode.
        /// </summary>
        [RelayCommand]
        public async Task LongPressed(MovieMetaData movie)
        {
            if (movie != null)
            {

                try
                {
                    HapticFeedback.Perform(HapticFeedbackType.LongPress);

                    MovieDetailViewModel.Parameters passObject = SetupMovieDetailParameters(movie);
                    var vm = new MovieInfoPopupViewModel(Scope, movie, passObject);

                    var popup = new MovieInfoPopUpPage { BindingContext = vm };

                    await PopupNavigation.Instance.PushAsync(popup, true);
                }
                catch(Exception ex)
                {
                    MobileApp.Instance.LogException(ex);
                }
            }
        }

        #endregion

        #region Analytics
        /// <summary>
        /// Analytics failures are swallowed so they never affect the tab.
        /// </summary>
        public void TrackAnalytics()
        {
            try
            {
                Analytics.MeasureScreen(AnalyticsScreenNames.Movies);
                TrackNavigationClick(AnalyticsScreenNames.Movies, null, null);
            }
            catch { }
        }
        #endregion

        #region Event Handlers
        void Instance_LoginStateChanged(object sender, LoginStateChangedArgs e)
        {
            try
            {
                LoginChangeUpdate();
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Errors are logged here so that the login event and LoadData are not interrupted by
        /// prompt state.
        /// </summary>
        private void LoginChangeUpdate()
        {
            try
            {
                DisplayEnablePushNotifications();
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// IsLoggedIn is true only when the push prompt is showing and the user is logged in. A
        /// missing prompt view model gives false.
        /// </summary>
        private void DisplayEnablePushNotifications()
        {
            if (DismissiblePushNotificationPromptViewModel?.ShowPrompt == true)
            {
                IsLoggedIn = (DismissiblePushNotificationPromptViewModel.ShowPrompt && Account.Instance.IsLoggedIn);
            }
            else
            {
                IsLoggedIn = false;
            }
        }

        /// <summary>
        /// The work is posted to the main thread and waits for _initialLoad, so a tag opened by a
        /// link before categories arrive still resolves. Matching ignores case: with categories A
        /// and B, tag "b" gives index 1 and loads B. A tag with no match changes nothing.
        /// </summary>
        public void GoToTag(string tag)
        {
            if (Categories != null)
            {
                if (Categories?.Count >= 0)
                {
                    try
                    {
                        MainThread.BeginInvokeOnMainThread(async () =>
                        {
                            await _initialLoad;
                            int index = Categories.ToList().FindIndex(c => string.Equals(c, tag, StringComparison.OrdinalIgnoreCase));
                            if (index > -1)
                            {
                                AutoScrollToIndex = index;
                                await LoadMoviesForSelectedCategory(Categories[AutoScrollToIndex]);
                            }
                        });
                    }
                    catch (Exception ex)
                    {
                        HandleException(ex);
                    }
                }
            }
        }
        #endregion 
        
        #region Helpers
        /// <summary>
        /// An unsupported app version replaces the main page with the new-version screen. Every
        /// other error is logged and switches the tab to its try-again state through LoadError.
        /// </summary>
        public void HandleException(Exception ex)
        {
            if (ex is AppVersionNotSupportedException)
            {
                base.SetMainPage<NewVersionViewModel>(false);
            }
            else
            {
                MobileApp.Instance.LogException(ex);
                TryAgainHeaderText = "Error Loading Movies";
                TryAgainHelpText = string.Empty;
                LoadError = true;
            }
        }

        /// <summary>
        /// Passes a copy of the chips, so the filter screen cannot change the live collection,
        /// together with the current sort. UpdateFilters is the completion callback.
        /// </summary>
        private SortFilterMoviesViewModel.Parameters GetFilterParameters()
        {
            SortFilterMoviesViewModel.Parameters param = new SortFilterMoviesViewModel.Parameters
            {
                ApplyFiltersCompletionHandler = new Action<List<FilterCategory>, SortType>(UpdateFilters),
                Items = Chips?.ToList(),
                SelectedSortType = _movieSortType
            };
            return param;
        }

        /// <summary>
        /// Removes the tapped chip. A location chip triggers a fresh unlocated fetch, which resets
        /// mode and header. Any other chip is removed from every filter category and the cached
        /// server list is refiltered with no request. Remaining filters still apply in both cases.
        /// </summary>
        [RelayCommand]
        private async Task ChipTapped(Item? item)
        {
            try
            {
                IsBusy = true;

                if (item != null)
                {
                    Chips?.Remove(item);
                    switch (item.Value)
                    {
                        case "zipcode":
                        case "coordinates":
                            await GetMoviesUnlocatedAsync();
                            break;
                        default:
                            ChipCategories?.ForEach(c =>
                            {
                                c.Items.Remove(item);
                            });
                            FilterAndSortMovieData(UnfilteredMoviesForCategory.ToList());
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
            finally
            {
                IsBusy = false;
            }
        }


        /// <summary>
        /// Removes both location chips before adding the one for the current mode, so at most one
        /// is present. For zip 12345 the chip reads "Movies near 12345". Unlocated mode leaves
        /// neither chip.
        /// </summary>
        private void AddLocationFilter()
        {
            if (Chips == null)
            {
                Chips = new ObservableCollection<Item>();
                MakeThreadSafe(Chips);
            }
            Chips.Remove(_coordinatesFilterChip);
            Chips.Remove(_zipCodeFilterChip);

            switch (SearchMode)
            {
                case MovieDetailMode.ZipCode:
                    _zipCodeFilterChip.DisplayName = $"Movies near {ZipCode}";
                    Chips.Add(_zipCodeFilterChip);
                    break;
                case MovieDetailMode.GeoCoordinates:
                    Chips.Add(_coordinatesFilterChip);
                    break;
            }
        }

        /// <summary>
        /// Rebuilds the filter state from the screen's result. A null list becomes empty, so all
        /// filters are cleared. Chips are rebuilt as the mode's location chip followed by every
        /// item of every category. The sort is then stored, and the cached list is refiltered.
        /// </summary>
        private void UpdateFilters(List<FilterCategory> filterCategories, SortType sortDirection)
        {
            try
            {
                ChipCategories?.Clear();

                if (filterCategories == null)
                {
                    filterCategories = new List<FilterCategory>();
                }

                // A new list is taken so later chip removals do not edit the list the filter
                // screen passed in.
                ChipCategories = new List<FilterCategory>(filterCategories);

                List<Item> items = new List<Item>();
                ChipCategories.ForEach(category =>
                {
                    items.AddRange(category.Items);
                });

                Chips?.Clear();
                if (SearchMode == MovieDetailMode.GeoCoordinates)
                {
                    Chips?.Add(_coordinatesFilterChip);
                }

                if (SearchMode == MovieDetailMode.ZipCode)
                {
                    Chips?.Add(_zipCodeFilterChip);
                }

                Chips?.AddRange(items);
                _movieSortType = sortDirection;
                FilterAndSortMovieData(UnfilteredMoviesForCategory.ToList());
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Applies the rating, genre and format filters from ChipCategories, then the sort.
        /// ReleaseDate puts the newest first, Alphabetical orders by title, and any other sort
        /// keeps the server order. MoviesForCategory is refilled in place. If an exception is
        /// thrown it is only logged.
        /// </summary>
        private void FilterAndSortMovieData(List<MovieMetaData> moviesToFilter)
        {
            try
            {
                // Resets the empty-result message first, so a later non-empty result hides it.
                ShowNoMoviesForCategoryText = false;
                NoMoviesForCategoryText = "";
                moviesToFilter = moviesToFilter.FilterByMovieRatings(ChipCategories!);
                moviesToFilter = moviesToFilter.FilterByMovieGenres(ChipCategories!);
                moviesToFilter = moviesToFilter.FilterByMovieFormatTypes(ChipCategories!);
                switch (_movieSortType)
                {
                    case SortType.ReleaseDate:
                        moviesToFilter = moviesToFilter.OrderByDescending(x => x.ReleaseDate).ToList();
                        break;
                    case SortType.Alphabetical:
                        moviesToFilter = moviesToFilter.OrderBy(x => x.Title).ToList();
                        break;
                }
                // For an empty result, the message follows the mode. For example, category Drama
                // in zip mode with zip 12345 gives "No Drama movies found near 12345 for selected
                // filters."
                if (moviesToFilter == null || moviesToFilter.Count() == 0)
                {
                    switch (SearchMode)
                    {
                        case MovieDetailMode.ZipCode:
                            ShowNoMoviesForCategoryText = true;
                            NoMoviesForCategoryText = $"No {SelectedCategory} movies found near {ZipCode} for selected filters.";
                            break;
                        case MovieDetailMode.GeoCoordinates:
                            ShowNoMoviesForCategoryText = true;
                            NoMoviesForCategoryText = $"No {SelectedCategory} movies found near you for selected filters.";
                            break;
                        default:
                            ShowNoMoviesForCategoryText = true;
                            NoMoviesForCategoryText = $"No {SelectedCategory} movies found for selected filters.";
                            break;
                    }
                }

                MoviesForCategory!.Clear();
                MoviesForCategory!.AddRange(moviesToFilter);
                RaisePropertyChanged(nameof(MoviesForCategory));
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// The icon properties are computed on each read, so raising them is enough to refresh
        /// bound images.
        /// </summary>
        void SelectedThemeChanged(object sender, AppTheme e)
        {
            RaisePropertyChanged(nameof(FilterIconSVGImageSource));
            RaisePropertyChanged(nameof(CloseIconSVGImageSource));
        }

        #endregion
    }
}
