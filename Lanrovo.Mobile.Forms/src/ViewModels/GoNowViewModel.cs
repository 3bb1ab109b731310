/*
 * Builds and refreshes the list of upcoming showtimes for the selected theater. LoadGoNowData
 * fetches showtimes through the theater client, wraps each in a GoNowShowtimeViewModel numbered
 * from 1, and refills CurrentGoNowShowtimes. On failure it logs, empties the list and shows the
 * try-again state. A repeating timer, paused during loads and while the app sleeps, calls
 * CheckForStaleShowtimes, which reloads through ReloadCommand once the first showtime plus the
 * cutoff minutes has passed. Stop unregisters the messenger and disposes the timer.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using FFImageLoading.Forms;
using Newtonsoft.Json;
using Xamarin.Forms;
using System.Timers;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Lanrovo.Mobile.Forms.Messages;
using Autofac;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public partial class GoNowViewModel : TalvabexViewModel
    {
        /// <summary>
        /// Minutes after a showtime's start during which it still counts as current, used by
        /// CheckForStaleShowtimes.
        /// </summary>
        private readonly int _showtimeCutoffMinutes = MobileApp.Instance.Settings.ShowtimeCutoffMinutes;
        /// <summary>
        /// Timer period in minutes, converted to milliseconds in SetupTimer.
        /// </summary>
        private readonly int _staleCheckMinutes = MobileApp.Instance.Settings.StaleGoNowShowtimeMinutes;
        private Timer _staleCheckTimer;
        /// <summary>
        /// Lets the starting_soon analytics event fire only on the first scroll of this instance.
        /// </summary>
        private bool isFirstScroll = true;

        public GoNowViewModel(ILifetimeScope scope, ICommand tryAgainCommand) : base(scope)
        {
            MakeThreadSafe(CurrentGoNowShowtimes);

            TryAgainHeaderText = "Unable to download upcoming showtimes";
            TryAgainHelpText = "Make sure you have a valid connection. Pull to refresh or tap Try Again";
            TryAgainCommand = tryAgainCommand;

            // Pull-to-refresh and stale checks both reach RefreshData through this command.
            ReloadCommand = SetupAsyncCommand(RefreshData);

            // Sleep pauses the stale check and resume re-runs it; the registration is removed in
            // Stop.
            WeakReferenceMessenger.Default.Register<AppLifeCycleEventMessage>(this,
                HandleLifecycleEvents);

            // The timer starts at construction, so checks can run before any data loads; with an
            // empty list they do nothing.
            SetupTimer();
        }

        public override void Stop()
        {
            base.Stop();
            WeakReferenceMessenger.Default.UnregisterAll(this);
            // Stopping, detaching and disposing the timer keeps the elapsed handler from running
            // on this view model after Stop.
            _staleCheckTimer.Stop();
            _staleCheckTimer.Elapsed -= StaleCheckTimerOnElapsed;
            _staleCheckTimer.Dispose();
        }

        private void SetupTimer()
        {
            _staleCheckTimer = new Timer();
            // For example, a setting of 5 gives 300000 ms. Elapsed repeats on a thread-pool thread
            // rather than the UI thread.
            _staleCheckTimer.Interval = TimeSpan.FromMinutes(_staleCheckMinutes).TotalMilliseconds;
            _staleCheckTimer.Elapsed += StaleCheckTimerOnElapsed;
            _staleCheckTimer.Enabled = true;
        }

        private void StaleCheckTimerOnElapsed(object sender, ElapsedEventArgs e)
        {
            CheckForStaleShowtimes();
        }

        private void HandleLifecycleEvents(object r, AppLifeCycleEventMessage msg)
        {
            switch (msg.EventThatHappened)
            {
                case AppLifeCycleEvent.OnSleep:
                    _staleCheckTimer.Stop();
                    break;

                case AppLifeCycleEvent.OnResume:
                    // Checks at once on resume, since showtimes may have passed while asleep, then
                    // restarts the periodic timer.
                    CheckForStaleShowtimes();
                    _staleCheckTimer.Start();
                    break;
            }
        }

        [ObservableProperty]
        private ObservableCollection<GoNowShowtimeViewModel> _currentGoNowShowtimes = new ObservableCollection<GoNowShowtimeViewModel>();

        [ObservableProperty]
        private GoNowShowtime _selectedGoNowShowtime;

        public ICommand ReloadCommand { get; protected set; }

        public bool IsTheaterSelected
        {
            get { return MobileApp.Instance.SelectedTheater != null; }
        }

        public bool IsGoNowVisible
        {
            get
            {
                // Hidden while loading, while the error state is shown, and when the list is null
                // or empty.
                if (IsTheaterSelected)
                    return (CurrentGoNowShowtimes?.Count > 0 && !ShowTryAgain) && !IsBusy;

                return false;
            }
        }

        public string TheaterName
        {
            get
            {
                if (!IsTheaterSelected)
                {
                    return string.Empty;
                }
                else
                {
                    return MobileApp.Instance.SelectedTheater.Name;
                }
            }
        }

        [RelayCommand]
        private void GoToTheaterPage()
        {
            // Asks the theater home page to sort movies by showtime before switching to the
            // Theaters tab.
            var msg = new SetTheaterHomeSortModeMessage(TheaterHomeViewModel.ShowtimesMode
                .MoviesByShowtime);
            WeakReferenceMessenger.Default.Send(msg);

            SetActiveTab(Views.MainPageTab.Theaters);
        }

        [RelayCommand]
        private void Scrolled()
        {
            if (isFirstScroll)
            {
                HomeViewModel.TrackHomePageEvent("starting_soon");
                isFirstScroll = false;
            }
        }

        private void CheckForStaleShowtimes()
        {
            // Only the first entry is examined, and a null or empty list never triggers a reload.
            if (CurrentGoNowShowtimes != null && CurrentGoNowShowtimes.Count > 0)
            {
                // Example: a 19:00 start with a 10-minute cutoff gives 19:10, and once the local
                // clock passes 19:10 the list reloads.
                var firstShowtimeDate = CurrentGoNowShowtimes[0].GoNowShowtime.Showtime.StartTime
                    .AddMinutes(_showtimeCutoffMinutes);
                if (firstShowtimeDate.CompareTo(DateTime.Now) < 0)
                {
                    ReloadCommand.Execute(this);
                }
            }
        }

        public async Task LoadGoNowData()
        {
            // Without a theater there is nothing to load. A load already in progress makes this
            // call a no-op instead of starting a second fetch.
            if (!IsTheaterSelected || IsBusy)
            {
                return;
            }

            try
            {
                ShowTryAgain = false;
                IsBusy = true;
                // Pausing the timer stops stale checks from starting a reload mid-fetch. It is
                // restarted only after a successful load.
                _staleCheckTimer.Stop();
                CurrentGoNowShowtimes?.Clear();

                var resp = await new TheaterClient().GetGoNowShowtimes(MobileApp.Instance.SelectedTheater.Id);
                if (resp?.Data != null && resp.Data.Count > 0)
                {
                    var items = new List<GoNowShowtimeViewModel>();
                    int indexNumber = 1;
                    foreach (var showtime in resp.Data)
                    {
                        // Each item gets its 1-based position, so the third showtime gets 3.
                        // RefreshData is passed in so an item can trigger a reload.
                        items.Add(new GoNowShowtimeViewModel(Scope, showtime, RefreshData)
                        {
                            EventIndexNumber = indexNumber++
                        });
                    }

                    CurrentGoNowShowtimes?.AddRange(items);
                }

                RaisePropertyChanged(nameof(TheaterName));
                _staleCheckTimer.Start();
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
                // On failure the collection is replaced by a new empty one instead of being
                // cleared.
                CurrentGoNowShowtimes = new ObservableCollection<GoNowShowtimeViewModel>();
                ShowTryAgain = true;
            }
            finally
            {
                IsBusy = false;
                // IsGoNowVisible is computed, so bindings only see the new value when it is raised
                // here.
                RaisePropertyChanged(nameof(IsGoNowVisible));
            }
        }

        private async Task RefreshData()
        {
            // Raised before the load, and LoadGoNowData raises it again when it finishes.
            RaisePropertyChanged(nameof(IsGoNowVisible));
            await LoadGoNowData();
        }

        private void TrackAnalytics(string action)
        {
            if (SelectedGoNowShowtime == null)
            {
                return;
            }

            try
            {
                var con = new Dictionary<string, string>();
                if (Account.Instance.IsLoggedIn)
                {
                    // Logged-in customers are identified by id, and everyone else as Guest.
                    con.Add("Customer Id", Account.Instance.Customer.Id.ToString());
                }
                else
                {
                    con.Add("Customer Id", "Guest");
                }

                con.Add("Movie Id", SelectedGoNowShowtime.Movie.LanrovoId.ToString());
                con.Add("ShowtimeId", SelectedGoNowShowtime.Showtime?.Id.ToString());

                Analytics.MeasureEvent(Services.AnalyticsCategory.Purchase, con);
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
        }
    }
}
