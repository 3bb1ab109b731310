/*
 * Loads one theater's showtimes for a chosen date and turns them into bindable lists.
 * `LoadTheaterInfo` stores the movies, the showtimes and the discounts from the response. It then
 * builds one view model per showtime and a list of distinct whole-hour start times. Failures
 * either show the try-again view or switch the app to the new-version page. `GroupByStartHour`
 * separately buckets showtime view models under lowercase hour labels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using Lanrovo.Mobile.Forms.Enums;
using Lanrovo.Mobile.Forms.Services;
using CommunityToolkit.Mvvm.ComponentModel;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    /// <summary>
    /// Loads the showtimes of a theater for a selected date.
    /// </summary>
    public partial class TheaterShowtimesViewModel : TalvabexViewModel
    {
        public enum Tab
        {
            MoviesByTitle,
            Showtimes
        }

        /// <summary>
        /// `[ObservableProperty]` makes the toolkit generate a public property with change
        /// notification for each field, e.g. `Theater` for `_theater`.
        /// </summary>
        [ObservableProperty]
        BasicTheater _theater;

        [ObservableProperty]
        List<BasicMovie> _movies;

        [ObservableProperty]
        List<ShowtimesByMovieId> _showtimesByMovieIds;

        [ObservableProperty]
        List<Discount> _discounts;

        [ObservableProperty]
        List<MovieShowtimeViewModel> _moviesByShowtimeViewModels;

        [ObservableProperty]
        List<ShowtimeGroup> _showtimesGroupedByHour;

        /// <summary>
        /// Starts as an empty list, so bindings have a non-null value before the first load.
        /// </summary>
        [ObservableProperty]
        List<DateTime> _showtimesByHour = new List<DateTime>();

        public TheaterShowtimesViewModel(ILifetimeScope scope, BasicTheater theater, ICommand tryAgainCommand)
            : base(scope)
        {
            this.Theater = theater;
            this.Movies = new List<BasicMovie>();
            this.ShowtimesByMovieIds = new List<ShowtimesByMovieId>();
            this.Discounts = new List<Discount>();

            this.TryAgainHeaderText = "Theater Showtimes";
            this.TryAgainHelpText = "Unable to download theater showtimes.";
            this.TryAgainCommand = tryAgainCommand;
        }

        public async Task LoadTheaterInfo(DateTime selectedDate)
        {
            this.IsBusy = true;
            // `IsInitialized` goes false for the reload and becomes true only when every step in
            // the try block succeeds.
            IsInitialized = false;

            // showtimes and theater
            TheaterClient theaterClient = new TheaterClient();
            try
            {
                BaseResponse<TheaterShowTimes> response = await theaterClient.TheaterShowTimes(this.Theater.Id, selectedDate);
                this.Movies = response.Data.Movies;
                this.ShowtimesByMovieIds = response.Data.ShowtimesByMovieIds;
                this.Discounts = response.Data.Discounts;
                // Built from the response data, not from the properties just assigned, so it does
                // not depend on their change handlers.
                this.MoviesByShowtimeViewModels = MovieShowtimeViewModel.FromShowtimesByMovieIds(this.Scope,
                        response.Data.ShowtimesByMovieIds, response.Data.Movies, this.Theater);
                // Derived from the showtime view models, so it must run after they are built.
                this.ShowtimesByHour = this.GetShowtimesByHours(this.MoviesByShowtimeViewModels);
                this.IsInitialized = true;
            }
            catch (Exception ex)
            {
                this.TryAgainHandleException(ex);
            }
            finally
            {
                // Runs on success and on failure, so the busy indicator is always cleared.
                this.IsBusy = false;
            }
        }

        public void TryAgainHandleException(Exception exception)
        {
            // An unsupported app version replaces the main page instead of offering a retry; any
            // other error shows the try-again view and is logged.
            if (exception is AppVersionNotSupportedException)
            {
                this.SetMainPage<NewVersionViewModel>(false);
            }
            else
            {
                this.ShowTryAgain = true;
                MobileApp.Instance.LogException(exception);
            }
        }

        private List<DateTime> GetShowtimesByHours(List<MovieShowtimeViewModel> moviesByShowtimeViewModels)
        {
            List<DateTime> showtimes = new List<DateTime>();

            foreach (var moviesByShowtimeViewModel in moviesByShowtimeViewModels)
            {
                DateTime dateTime = moviesByShowtimeViewModel.Showtime.StartTime;
                // Truncates the start time to the hour on the same date, e.g. 19:45 on a given day
                // becomes 19:00, so showtimes within one hour collapse to one entry after
                // `Distinct`.
                DateTime showtimeByHour = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, 0, 0);

                showtimes.Add(showtimeByHour);
            }

            List<DateTime> distinctList = showtimes.Distinct().ToList();

            return distinctList;
        }

        public List<ShowtimeGroup> GroupByStartHour(IEnumerable<MovieShowtimeViewModel> movieShowtimeViewModels)
        {
            var results = new List<ShowtimeGroup>();

            foreach (var mshVm in movieShowtimeViewModels)
            {
                // The label holds only the hour and AM/PM, e.g. 7:15 PM gives "7 pm", so showtimes
                // on different dates in the same hour share a group.
                var hourLabel = mshVm.Showtime.StartTime.ToString("h tt").ToLowerInvariant();
                // A linear search of the groups built so far; groups come out in the order their
                // first showtime appears in the input.
                var group = results.FirstOrDefault(x => x.Key == hourLabel);
                if (group != null)
                {
                    group.Add(mshVm);
                }
                else
                {
                    var list = new ShowtimeGroup(hourLabel, new List<MovieShowtimeViewModel>());
                    list.Add(mshVm);
                    results.Add(list);
                }
            }

            return results;
        }
    }
}
