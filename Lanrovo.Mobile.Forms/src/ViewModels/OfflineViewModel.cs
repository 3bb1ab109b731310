/*
 * Offline screen. Try again replaces the main page with the startup flow marked as restarting.
 * Troubleshooting opens the troubleshooting screen. Initialize records the analytics screen.
 * OfflineRewardsViewModel reuses this view model's TryAgainCommand.
 */
using Autofac;
using Lanrovo.Mobile.Forms.Services;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class OfflineViewModel : TalvabexViewModel
    {
        #region Constructor

        public OfflineViewModel(ILifetimeScope scope) : base(scope)
        {
            TryAgainCommand = SetupAsyncCommand(TryAgainHandler);
            // Troubleshooting uses a plain Xamarin Command, while TryAgain goes through the base
            // SetupAsyncCommand helper.
            Troubleshooting = new Command(TroubleshootingHandler);
            AutoTrackTealiumPageView = true;
        }

        #endregion Constructor

        #region TryAgain Handler

        private async Task TryAgainHandler()
        {
            // Sets a new main page instead of pushing one, so the app restarts from startup with
            // Restarting set to true.
            await SetMainPage<StartupViewModel, StartupViewModel.Parameter>(new StartupViewModel.Parameter { Restarting = true });
        }

        #endregion

        #region Troubleshooting Command

        public ICommand Troubleshooting { get; protected set; }

        private void TroubleshootingHandler()
        {
            Navigate<OfflineTroubleshootingViewModel>();
        }

        #endregion

        #region Initialize

        public override async Task Initialize()
        {
            await base.Initialize();
            Analytics.MeasureScreen(AnalyticsScreenNames.Offline);
        }

        #endregion
    }
}
