/*
 * A tabbed view model with a favorites tab at index 0 and a nearby tab at index 1. `Initialize`
 * notifies the tab bar, passes the modal flag down to both tabs, loads data and then subscribes to
 * login changes; `Stop` stops both tabs and removes that subscription. `LoadData` initializes both
 * tabs at the same time. Unless `Prepare` has already picked a tab, it then opens favorites when
 * any favorite theaters exist and nearby otherwise. Login changes rerun that same choice.
 */
using System;
using System.Threading.Tasks;
using Autofac;
using Lanrovo.Mobile.Forms.Services;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Xamarin.Essentials;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public partial class TheatersViewModel : TalvabexTabbedViewModel<TheatersViewModel.Parameters>, ITalvabexTabViewModel
    {
        public class Parameters
        {
            public string SelectedTag { get; set; }

            public Parameters()
            {
                // Without an explicit tag, the favorites tab is requested.
                this.SelectedTag = FavoritesTag;
            }
        }

        /// <summary>
        /// `nameof` makes each tag constant equal to its own name, e.g. "FavoritesTag".
        /// </summary>
        public const string FavoritesTag = nameof(FavoritesTag);
        public const string NearbyTag = nameof(NearbyTag);
        
        private FavoriteTheatersViewModel _favoritesViewModel;
        private NearbyTheatersViewModel _nearbyViewModel;

        /// <summary>
        /// Set by `Prepare`; once true, `LoadData` no longer picks the tab itself.
        /// </summary>
        private bool _didPrepare = false;

        public bool HasFavoriteTheater
        {
            get
            {
                return _favoritesViewModel?.FavoriteTheaters != null && _favoritesViewModel.FavoriteTheaters.Count > 0;
            }
        }

        public TheatersViewModel(ILifetimeScope scope) : base(scope)
        {
            Title = "Theatres";
            InAppMessagePageName = "TheatresSelection";

            // setup the 2 tabs
            _favoritesViewModel = new FavoriteTheatersViewModel(scope, FindTheatersCommand);
            TabViewModels.Add(_favoritesViewModel);

            // The order in which tabs are added fixes their indexes, 0 and 1, which `GoToTag` and
            // `FindTheaters` rely on.
            _nearbyViewModel = new NearbyTheatersViewModel(Scope);
            TabViewModels.Add(_nearbyViewModel);

            this.AutoTrackTealiumPageView = true;
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            // on this occasion, we need to manually notify the tab bar that we've loaded the tabs
            RaisePropertyChanged(nameof(TabViewModels));

            // since these VM's are only inside of a Modal, we need to tell them this. They will otherwise go do something wrong if used, like trying to dismiss the modal.
            _favoritesViewModel.InModalNavigation = this.InModalNavigation;
            _nearbyViewModel.InModalNavigation = this.InModalNavigation;

            await LoadData();

            this.IsInitialized = true;

            // Subscribed only after loading and initialization finish; `Stop` removes this
            // handler.
            Account.Instance.LoginStateChanged += OnLoginStateChanged;
        }

        public override void Stop()
        {
            base.Stop();
            // Both child tabs are stopped together with this view model.
            _favoritesViewModel.Stop();
            _nearbyViewModel.Stop();

            Account.Instance.LoginStateChanged -= OnLoginStateChanged;
        }

        #region Commands
        [RelayCommand]
        private void FindTheaters()
        {
            // display the nearby tab
            SelectedTab = 1;
        }
        #endregion

        [RelayCommand]
        public async Task PullRefreshHandler()
        {
            try
            {
                // `LoadData` catches its own exceptions, so the `finally` block always clears the
                // refresh flag, and does so on the main thread.
                IsPullRefreshing = true;
                // just do the full LoadData()
                await LoadData();
            }
            finally
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    IsPullRefreshing = false;
                });
            }
        }

        public async Task LoadNearbyTheaters()
        {
            // Reloads only the nearby tab; the favorites tab and the tab selection are left as
            // they are.
            await _nearbyViewModel.Initialize();
            // on this occasion, we need to manually notify the tab bar that we've loaded the tabs
            RaisePropertyChanged(nameof(TabViewModels));
        }

        public async Task LoadData()
        {
            try
            {
                IsBusy = true;
                var loadTimeTheatresTabCustomTrace = Performance.StartTrace(FirebasePerformanceCustomTrace.LoadTimeTheatresTab);

                // initialize the child viewmodels
                Task[] tasks = new Task[]
                    {
                    _favoritesViewModel.Initialize(),
                    _nearbyViewModel.Initialize()
                    };

                // Both tabs load at the same time; if either fails, the exception is logged and
                // the automatic tab choice below is skipped.
                await Task.WhenAll(tasks);

                // select nearby if we need to
                if (!_didPrepare)
                {
                    // The tab switch is queued to the main thread because it changes
                    // `SelectedTab`.
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        SelectNearByTagIfNoFavorites();

                    });
                }

                Performance.StopTrace(loadTimeTheatresTabCustomTrace);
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

        private void OnLoginStateChanged(object sender, LoginStateChangedArgs e)
        {
            SelectNearByTagIfNoFavorites();
        }

        #region Analytics
        public void TrackAnalytics()
        {
            try
            {
                Analytics.MeasureScreen(AnalyticsScreenNames.Theaters);
                this.TrackNavigationClick(AnalyticsScreenNames.Theaters);
            }
            catch
            {
                // we could be calling this very early in the launch, and may not have values we need. just swallow exceptions
            }
        }
        #endregion

        public void GoToTag(string tag)
        {
            // Any tag other than the two constants leaves the selected tab unchanged.
            if (tag == FavoritesTag)
                this.SelectedTab = 0;
            else if (tag == NearbyTag)
                this.SelectedTab = 1;
        }


        private void SelectNearByTagIfNoFavorites()
        {
            // Uses the favorites tab's current list: one or more favorites opens tab 0, while null
            // or empty opens tab 1.
            if (_favoritesViewModel.FavoriteTheaters != null && _favoritesViewModel.FavoriteTheaters.Count > 0)
                GoToTag(FavoritesTag);
            else
                GoToTag(NearbyTag);
        }

        public override void Prepare(Parameters parameter)
        {
            // Any tag other than `NearbyTag`, including null, opens favorites.
            if (parameter.SelectedTag == NearbyTag)
            {
                GoToTag(NearbyTag);
            }
            else
            {
                GoToTag(FavoritesTag);
            }
            _didPrepare = true;
        }
    }
}
