using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using CommunityToolkit.Mvvm.Messaging;
using Lanrovo.Mobile.Forms.Enums;
using Lanrovo.Mobile.Forms.Messages;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    /// <summary>
    /// The signed-in customer's watch list, in the groups the service makes for the customer's
    /// location (now playing nearby, coming soon, ...). Without a location, or when the grouped
    /// call fails, the list is grouped here by release date. Guests are sent to sign in, and the
    /// page needs a connection.
    /// </summary>
    public class WatchListViewModel : TalvabexViewModel, ICloseOnSignOut
    {
        private ObservableCollection<Group> _groupedWatchList = new ObservableCollection<Group>();
        private DismissiblePushNotificationPromptViewModel _dismissiblePushNotificationPromptViewModel;
        private bool _loaded;
        private bool _leaving;
        // Set while this view model removes a movie itself (Account announces it), so its handler skips the reload.
        private bool _sendingChange;

        public WatchListViewModel(ILifetimeScope scope) : base(scope)
        {
            Title = "Watch List";
            InAppMessagePageName = "WatchList";
            AutoTrackTealiumPageView = true;

            DeleteItemCommand = SetupAsyncCommand<MovieMetaData>(DeleteItemHandler, commandCoordinatorScope: CommandCoordinatorScope.ViewModel);
            MovieDetailsCommand = SetupAsyncCommand<MovieMetaData>(MovieDetailsHandler);
            TryAgainCommand = SetupAsyncCommand(LoadWatchList, true);
        }

        #region State
        /// <summary>
        /// One group per heading; removing a movie removes it from its group, and an emptied group
        /// goes away.
        /// </summary>
        public ObservableCollection<Group> GroupedWatchList
        {
            get => _groupedWatchList;
            private set => SetProperty(ref _groupedWatchList, value);
        }

        public bool HasMovies => GroupedWatchList.Any(g => g.Count > 0);

        public bool ShowHeader => _loaded && HasMovies;

        /// <summary>
        /// Shown once a load has finished with no movies.
        /// </summary>
        public bool ShowEmptyListInfo => _loaded && !HasMovies;

        public string HeaderTitle => "Movies You'd Like to Watch";

        public string HeaderDesc => Settings.NotificationsAllowed
            ? "We'll let you know when tickets go on sale. Swipe left on a movie to remove it from your list."
            : "Swipe left on a movie to remove it from your list.";

        /// <summary>
        /// The page hands this to its prompt view whenever it changes.
        /// </summary>
        public DismissiblePushNotificationPromptViewModel DismissiblePushNotificationPromptViewModel
        {
            get => _dismissiblePushNotificationPromptViewModel;
            private set => SetProperty(ref _dismissiblePushNotificationPromptViewModel, value);
        }
        #endregion

        #region Life cycle
        public override async Task Initialize()
        {
            await base.Initialize();

            WeakReferenceMessenger.Default.Register<WatchListChangeMessage>(this, OnWatchListChanged);

            if (!CanShowWatchList())
                return;

            DismissiblePushNotificationPromptViewModel = new DismissiblePushNotificationPromptViewModel(Scope, Scope.Resolve<IPushNotificationHelper>());
            await DismissiblePushNotificationPromptViewModel.Initialize();

            await LoadWatchList();
        }

        /// <summary>
        /// The page is on screen here, so a guest or an offline customer can be led away from it.
        /// Coming back from the device settings may have changed the push prompt.
        /// </summary>
        public override async void OnAppearing()
        {
            base.OnAppearing();

            if (_leaving)
                return;

            if (!Account.Instance.IsLoggedIn)
            {
                _leaving = true;
                await Close();
                await Navigate<SignInViewModel, SignInViewModel.Parameter>(new SignInViewModel.Parameter { RequestedBy = MustBeLoggedInPages.YourAccountWatchList });
                return;
            }

            if (MobileApp.Instance.Mode != ApplicationMode.Online)
            {
                _leaving = true;
                ShowAlert("Offline", "You must be online to access your watch list.", "OK", () => Close());
                return;
            }

            if (DismissiblePushNotificationPromptViewModel != null)
            {
                await DismissiblePushNotificationPromptViewModel.RefreshCardVisibility();
                RaisePropertyChanged(nameof(HeaderDesc));
            }
        }

        public override void Stop()
        {
            base.Stop();
            WeakReferenceMessenger.Default.UnregisterAll(this);
            DismissiblePushNotificationPromptViewModel?.Stop();
        }

        private static bool CanShowWatchList() =>
            Account.Instance.IsLoggedIn && MobileApp.Instance.Mode == ApplicationMode.Online;
        #endregion

        #region Loading
        /// <summary>
        /// Refreshes the account's list, then asks for the grouped list when a location is known.
        /// </summary>
        private async Task LoadWatchList()
        {
            if (IsBusy)
                return;

            try
            {
                IsBusy = true;
                ShowTryAgain = false;

                var movies = await Account.Instance.GetCustomerWatchList(refresh: true);

                List<Group> groups = null;
                if (movies.Count > 0)
                {
                    groups = await LoadServiceGroups();
                }
                if (groups == null || groups.Count == 0)
                {
                    groups = GroupByReleaseDate(movies);
                }

                GroupedWatchList = new ObservableCollection<Group>(groups);
                _loaded = true;
            }
            catch (Exception ex)
            {
                HandleException(ex, "Watch List Error");
            }
            finally
            {
                IsBusy = false;
                RaiseListStateChanged();
            }
        }

        /// <summary>
        /// Null when no location is known or the grouped call fails; the caller then groups the
        /// plain list.
        /// </summary>
        private async Task<List<Group>> LoadServiceGroups()
        {
            float? latitude = null, longitude = null;
            if (MobileApp.Instance.HasLocation)
            {
                latitude = MobileApp.Instance.Latitude;
                longitude = MobileApp.Instance.Longitude;
            }
            else if (MobileApp.Instance.HasGpsLocation)
            {
                latitude = MobileApp.Instance.GpsLatitude;
                longitude = MobileApp.Instance.GpsLongitude;
            }
            if (latitude == null || longitude == null)
                return null;

            try
            {
                var client = new CustomerClient { UseCaching = false };
                var response = await client.GetCustomerWatchListByGroup(Account.Instance.Customer.Id, latitude.Value, longitude.Value);
                return response?.Data?.WatchListGroups?
                    .Where(g => g?.WatchListItems != null && g.WatchListItems.Count > 0)
                    .Select(g => new Group(g.GroupName, g.GroupDesc, g.WatchListItems))
                    .ToList();
            }
            catch (RestAuthException)
            {
                throw;
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// Released movies first, then the coming ones by release date; an empty group is left out.
        /// </summary>
        private static List<Group> GroupByReleaseDate(List<MovieMetaData> movies)
        {
            var groups = new List<Group>();
            var today = DateTime.Today;

            var nowPlaying = movies.Where(m => m.ReleaseDate.Date <= today).OrderBy(m => m.Title).ToList();
            if (nowPlaying.Count > 0)
            {
                groups.Add(new Group("Now Playing", "In theatres now.", nowPlaying));
            }

            var comingSoon = movies.Where(m => m.ReleaseDate.Date > today).OrderBy(m => m.ReleaseDate).ThenBy(m => m.Title).ToList();
            if (comingSoon.Count > 0)
            {
                groups.Add(new Group("Coming Soon", "We'll let you know when tickets go on sale.", comingSoon));
            }

            return groups;
        }

        /// <summary>
        /// Another screen added or removed a movie; the groups come from the service, so the list
        /// is loaded again.
        /// </summary>
        private async void OnWatchListChanged(object recipient, WatchListChangeMessage message)
        {
            if (_sendingChange || !CanShowWatchList())
                return;

            await LoadWatchList();
        }

        private void RaiseListStateChanged()
        {
            RaisePropertyChanged(nameof(HasMovies));
            RaisePropertyChanged(nameof(ShowHeader));
            RaisePropertyChanged(nameof(ShowEmptyListInfo));
            RaisePropertyChanged(nameof(HeaderDesc));
        }
        #endregion

        #region Commands
        public ICommand DeleteItemCommand { get; }

        private async Task DeleteItemHandler(MovieMetaData movie)
        {
            if (movie == null)
                return;

            bool removed;
            try
            {
                _sendingChange = true;
                removed = await Account.Instance.RemoveMovieFromWatchListAsync(movie.LanrovoId);
            }
            finally
            {
                _sendingChange = false;
            }
            if (!removed)
            {
                ShowAlert("Remove Error", "Unable to remove movie from your watch list. Please check connection and try again.", "OK");
                return;
            }

            foreach (var group in GroupedWatchList.ToList())
            {
                var item = group.FirstOrDefault(m => m.LanrovoId == movie.LanrovoId);
                if (item != null)
                {
                    group.Remove(item);
                }
                if (group.Count == 0)
                {
                    GroupedWatchList.Remove(group);
                }
            }
            RaiseListStateChanged();

            ShowPopToast($"{movie.Title} removed from watch list", 3000);
            Analytics?.MeasureEvent(AnalyticsEventIds.WatchListRemoved, new Dictionary<string, string> { { "movie", movie.Title } });
        }

        public ICommand MovieDetailsCommand { get; }

        private async Task MovieDetailsHandler(MovieMetaData movie)
        {
            if (movie == null)
                return;

            var parameters = new MovieDetailViewModel.Parameters
            {
                LanrovoId = movie.LanrovoId
            };

            // With a selected theatre the detail page opens on its showtimes.
            if (MobileApp.Instance.SelectedTheater != null)
            {
                parameters.Theater = MobileApp.Instance.SelectedTheater;
                parameters.MovieDetailMode = MovieDetailMode.Theater;
            }

            await Navigate<MovieDetailViewModel, MovieDetailViewModel.Parameters>(parameters, true);
        }
        #endregion

        /// <summary>
        /// One heading of the list and its movies.
        /// </summary>
        public class Group : ObservableCollection<MovieMetaData>
        {
            public Group(string groupName, string groupDesc, IEnumerable<MovieMetaData> movies) : base(movies)
            {
                GroupName = groupName;
                GroupDesc = groupDesc;
            }

            public string GroupName { get; }

            public string GroupDesc { get; }
        }
    }
}
