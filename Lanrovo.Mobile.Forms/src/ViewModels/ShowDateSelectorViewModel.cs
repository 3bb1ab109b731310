/*
 * Provides the date strip for a showtimes screen. It fetches the dates that have shows, either for
 * a whole theater or for one movie (at a theater, near a zip code or near coordinates), and tracks
 * which date the user picked. Each loader replaces ShowDates with a new collection, may put the
 * current day in front through AddTodayShowDate, and sets IsBusy around the request. Picking a
 * date through SelectedDate clears ShowTimes, copies the date into the app-wide
 * MobileApp.Instance.SelectedDate and raises ShowDateSelected.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Autofac;
using Lanrovo.Mobile.Forms.Extensions;
using CommunityToolkit.Mvvm.ComponentModel;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public partial class ShowDateSelectorViewModel : TalvabexViewModel
    {
        #region Modes
        /// <summary>
        /// Chooses the branch of LoadData: Theater asks for every show date at the theater, Movie
        /// asks only for the dates on which MovieId plays there.
        /// </summary>
        public enum Mode
        {
            Theater,
            Movie
        }
        #endregion

        /// <summary>
        /// Supplies the Id sent to the API and the ZipCode used in the movie-mode title.
        /// </summary>
        private BasicTheater _theater;

        /// <summary>
        /// [ObservableProperty] turns each of these lower-case fields into a generated public
        /// property that raises change notifications.
        /// </summary>
        [ObservableProperty]
        private Mode showDateSelectorMode;

        [ObservableProperty]
        private TheaterHomeViewModel.ShowtimesMode movieSortMode;

        [ObservableProperty]
        private bool isVRMovie;

        [ObservableProperty]
        private int? movieId;

        [ObservableProperty]
        private double dateSelectorScrollXPosition;

        #region SelectedDate
        private DateTime _selectedDate;
        /// <summary>
        /// Normal ViewModel interface DataContext <see cref="SelectedDate"/> property. 
        /// </summary>
        public DateTime SelectedDate
        {
            get
            {
                return _selectedDate;
            }
            set
            {
                // Only the calendar day is compared, so setting 09:00 while 14:00 of the same day
                // is stored changes nothing and raises nothing. The field starts at
                // DateTime.MinValue, so the constructor's first assignment passes unless it is
                // given that same day.
                if (value.Date != _selectedDate.Date)
                {
                    _selectedDate = value;

                    // ShowTimes can still be null here, for example during construction.
                    ShowTimes?.Clear();

                    // ShowtimesShareViewModel.ShowDate reads this shared value to label its
                    // screen.
                    MobileApp.Instance.SelectedDate = _selectedDate;

                    // Listeners get the event before the property-changed notification. During
                    // construction no handler can be attached yet.
                    OnShowDateSelected(_selectedDate);
                    RaisePropertyChanged(nameof(SelectedDate));
                }
            }
        }
        #endregion

        [ObservableProperty]
        private ObservableCollection<DateTime> showDates;

        [ObservableProperty]
        private ObservableCollection<DateTime> showTimes;

        public ShowDateSelectorViewModel(ILifetimeScope scope, Mode mode,
                                         BasicTheater theater, int? movieId = null,
                                         DateTime? selectedDate = null,
                                         bool isVRMovie = false) : base(scope)
        {
            ShowDateSelectorMode = mode;
            _theater = theater;
            MovieId = movieId;

            // Either branch goes through the SelectedDate setter, with all its side effects.
            if (selectedDate.HasValue)
            {
                SelectedDate = selectedDate.Value;
            }
            else
            {
                SelectedDate = DateTime.Today;
            }   

            IsVRMovie = isVRMovie;
            Title = "Showtimes";
        }

        /// <summary>
        /// Puts the current moment in front of ShowDates when the first loaded date is still later.
        /// Only element 0 is compared, so this relies on the dates arriving in ascending order. For
        /// example, at 15:00 with a first date of the next day at 00:00, the current time is
        /// inserted. If the first date is the current day at 00:00, it is not later than 15:00 and
        /// nothing is added. The inserted value keeps its time of day.
        /// </summary>
        private void AddTodayShowDate()
        {
            if (ShowDates.Count > 0)
            {
                DateTime today = DateTime.Now;

                // In the late-night window the check uses the previous day instead. A list that
                // starts at midnight of the new calendar day therefore gets the earlier day
                // inserted in front.
                if (today.IsLateNightWindow())
                {
                    today = today.AddDays(-1.0);
                }

                if (ShowDates[0] > today)
                {
                    ShowDates.Insert(0, today);
                }
            }
        }

        public async Task LoadData()
        {
            // Theater mode with no theater matches neither branch and leaves every property
            // unchanged.
            if (ShowDateSelectorMode == Mode.Theater && _theater != null)
            {
                ShowTryAgain = false;
                IsBusy = true;
                IsInitialized = false;

                TheaterClient client = new TheaterClient();

                try
                {
                    Lanrovo.Web.Umbraco.Mobile.ApiModels.BaseResponse<List<DateTime>> response = await client.ShowDatesForTheaterAsync(_theater.Id);

                    // A null Data payload counts as having no dates, not as an error, so
                    // ShowTryAgain stays false.
                    if (response.Data != null)
                    {
                        ShowDates = new ObservableCollection<DateTime>(response?.Data);
                        AddTodayShowDate();
                    }
                    else
                    {
                        ShowDates = new ObservableCollection<DateTime>();
                    }

                    MakeThreadSafe(ShowDates);

                    IsInitialized = true;
                }
                catch(Exception ex)
                {
                    // On failure the list becomes empty instead of keeping the earlier results,
                    // and ShowTryAgain lets the view offer a retry. The exception is both stored
                    // on the view model and logged.
                    ShowDates = new ObservableCollection<DateTime>();
                    ShowTryAgain = true;
                    SetViewModelException(ex, null, null);
                    MobileApp.Instance.LogException(ex);
                }
                finally
                {
                    IsBusy = false;
                }
            }
            else if (ShowDateSelectorMode == Mode.Movie)
            {
                ShowTryAgain = false;
                // With no movie or theater there is nothing to query, so the list is emptied and
                // the method returns without touching IsBusy or IsInitialized.
                if (!MovieId.HasValue || _theater == null)
                {
                    ShowDates = new ObservableCollection<DateTime>();
                    return;
                }

                IsBusy = true;

                TheaterClient client = new TheaterClient();

                try
                {                
                    // VR titles speak of time slots. The zip code comes from the theater, not from
                    // the device.
                    Title = IsVRMovie ? "Time Slots Near " + _theater.ZipCode : "Showtimes Near " + _theater.ZipCode;

                    Lanrovo.Web.Umbraco.Mobile.ApiModels.BaseResponse<List<DateTime>> response = await client.ShowDatesForMovieAsync(_theater.Id, MovieId.Value);

                    if (response.Data != null)
                    {
                        ShowDates = new ObservableCollection<DateTime>(response?.Data);
                        AddTodayShowDate();
                    }
                    else
                    {
                        ShowDates = new ObservableCollection<DateTime>();
                    }

                    IsInitialized = true;
                }
                catch (Exception ex)
                {
                    ShowDates = new ObservableCollection<DateTime>();
                    ShowTryAgain = true;
                    SetViewModelException(ex, null, null);
                    MobileApp.Instance.LogException(ex);
                }
                finally
                {
                    IsBusy = false;
                }
            }
        }

        /// <summary>
        /// Loads dates for MovieId around a zip code instead of at one theater, and returns at once
        /// when MovieId is null. It has no catch block, so a failing request leaves ShowDates as it
        /// was and reaches the caller; only IsBusy is reset.
        /// </summary>
        public async Task LoadDataByMovieAndZip(string zipCode)
        {
            if (!MovieId.HasValue)
            {
                return;
            }

            IsBusy = true;

            MovieClient client = new MovieClient(false);

            try
            {
                Title = "Showtimes Near " + zipCode;

                Lanrovo.Web.Umbraco.Mobile.ApiModels.BaseResponse<List<DateTime>> response = await client.MovieShowDatesByZip(MovieId.Value, zipCode);

                if (response.Data != null)
                {
                    ShowDates = new ObservableCollection<DateTime>(response?.Data);
                    AddTodayShowDate();
                }
                else
                {
                    ShowDates = new ObservableCollection<DateTime>();
                }

                IsInitialized = true;
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Works like LoadDataByMovieAndZip but uses coordinates, and exceptions likewise reach the
        /// caller. A stored location takes precedence over the GPS fix, and either one is cast to
        /// float for the request.
        /// </summary>
        public async Task LoadDataByMovieAndGeoCoordinates()
        {
            if (!MovieId.HasValue)
            {
                return;
            }

            float latitude;
            float longitude;

            if (MobileApp.Instance.HasLocation)
            {
                latitude = (float)MobileApp.Instance.Latitude.Value;
                longitude = (float)MobileApp.Instance.Longitude.Value;
            }
            else if (MobileApp.Instance.HasGpsLocation)
            {
                latitude = (float)MobileApp.Instance.GpsLatitude.Value;
                longitude = (float)MobileApp.Instance.GpsLongitude.Value;
            }
            else
            {
                // With no location source at all, it returns silently and leaves ShowDates, IsBusy
                // and Title unchanged.
                return;
            }

            IsBusy = true;

            MovieClient client = new MovieClient(false);

            try
            {
                Title = "Showtimes Near You";

                Lanrovo.Web.Umbraco.Mobile.ApiModels.BaseResponse<List<DateTime>> response = await client.MovieShowDatesByGeoLocation(MovieId.Value, latitude, longitude);

                if (response.Data != null)
                {
                    ShowDates = new ObservableCollection<DateTime>(response?.Data);
                    AddTodayShowDate();
                }
                else
                {
                    ShowDates = new ObservableCollection<DateTime>();
                }

                IsInitialized = true;
            }
            finally
            {
                IsBusy = false;
            }
        }

        #region Events
        /// <summary>
        /// Event raised when the user selects a date.
        /// </summary>
        public event EventHandler<DateTime> ShowDateSelected;

        /// <summary>
        /// Raises the <see cref="ShowDateSelected"/> event.
        /// </summary>
        /// <param name="showDate">The showDate.</param>
        public void OnShowDateSelected(DateTime showDate)
        {
            // Handlers run synchronously on the thread that set SelectedDate.
            ShowDateSelected?.Invoke(this, showDate);
        }
        #endregion
    }
}
