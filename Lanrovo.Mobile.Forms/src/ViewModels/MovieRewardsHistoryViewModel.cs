/*
 * Hosts the movie rewards history screen as two tabs, points first and credits second, that share
 * this view model's scope. Prepare stores the requested DefaultPanel, and Initialize creates both
 * child view models, adds them in tab order, initializes them one after the other and then selects
 * the tab that matches DefaultPanel. Pull-to-refresh reloads the points tab and then the credits
 * tab, and clears the refreshing indicator on the main thread.
 */
using System;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Internals;
using Autofac;
using System.Windows.Input;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Lanrovo.Mobile.Forms.Services;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class MovieRewardsHistoryViewModel : TalvabexTabbedViewModel
    <
        MovieRewardsHistoryViewModel.MovieRewardsHistoryViewModelParameters
    >
    {
        private MovieRewardsHistoryPointsViewModel _movieRewardsHistoryPointsViewModel;
        private MovieRewardsHistoryCreditViewModel _movieRewardsHistoryCreditViewModel;

        public DefaultPanel DefaultPanel { get; set; }

        public MovieRewardsHistoryViewModel(ILifetimeScope scope) : base(scope)
        {
            Title = "Movie Rewards History";
            InAppMessagePageName = "MovieRewardsHistory";
            PullRefreshCommand = SetupAsyncCommand(PullRefreshHandler, false, true);
        }

        public override void Prepare(MovieRewardsHistoryViewModelParameters parameters)
        {
            // Null parameters leave DefaultPanel unchanged, so its current value, or the enum
            // default, decides the tab.
            if (parameters == null)
            {
                return;
            }

            DefaultPanel = parameters.DefaultPanel;
        }

        public override async Task Initialize()
        {
            try
            {
                // Stays false while the tabs are built; if a child initialization throws, the
                // finally block clears IsBusy and IsInitialized remains false.
                this.IsInitialized = false;
                await base.Initialize();
                IsBusy = true;

                _movieRewardsHistoryPointsViewModel = new MovieRewardsHistoryPointsViewModel(this.Scope, visible: true);
                _movieRewardsHistoryCreditViewModel = new MovieRewardsHistoryCreditViewModel(this.Scope, showCreditsPanel: true);

                // The order of these adds fixes the tab indexes: points is index 0 and credits is
                // index 1, which SelectDefaultTab relies on.
                this.TabViewModels.Add(_movieRewardsHistoryPointsViewModel);
                this.TabViewModels.Add(_movieRewardsHistoryCreditViewModel);

                this.RaisePropertyChanged("TabViewModels");

                // The two tabs load in sequence, so credits only starts loading after the points
                // load has finished.
                await _movieRewardsHistoryPointsViewModel.Initialize();
                await _movieRewardsHistoryCreditViewModel.Initialize();

                this.SelectDefaultTab();

                this.IsInitialized = true;
            }
            finally
            {
                IsBusy = false;
            }
        }

        public void SelectDefaultTab()
        {
            // Maps the panel to a tab index; any value other than Credits selects the points tab.
            switch (this.DefaultPanel)
            {
                case DefaultPanel.Points:
                    this.SelectedTab = 0;
                    break;
                case DefaultPanel.Credits:
                    this.SelectedTab = 1;
                    break;
                default:
                    this.SelectedTab = 0;
                    break;
            }
        }

        public ICommand PullRefreshCommand { get; private set; }

        public async Task PullRefreshHandler()
        {
            try
            {
                IsPullRefreshing = true;

                await _movieRewardsHistoryPointsViewModel.RefreshPointsHistory();
                await _movieRewardsHistoryCreditViewModel.RefreshCreditHistory();
            }
            finally
            {
                // The reset is queued on the main thread and runs even when a refresh throws, so
                // the pull-to-refresh indicator does not stay on.
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    IsPullRefreshing = false;
                });
            }
        }

        /// <summary>
        /// Carries the tab to open first, and Prepare passes it on to DefaultPanel.
        /// </summary>
        public class MovieRewardsHistoryViewModelParameters
        {
            public DefaultPanel DefaultPanel;

            public MovieRewardsHistoryViewModelParameters(DefaultPanel defaultPanel)
            {
                this.DefaultPanel = defaultPanel;
            }
        }
    }
}
