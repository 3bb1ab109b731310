/*
 * Builds the offline loyalty screen from three child view models: the dashboard resolved from the
 * scope, plus new offline and push-prompt instances. Its TryAgainCommand is the offline view
 * model's command, so retrying here restarts the app in the same way. Initialize also initializes
 * the push prompt before recording the analytics screen.
 */
using Autofac;
using Lanrovo.Mobile.Forms.Services;
using System.Threading.Tasks;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class OfflineRewardsViewModel : TalvabexViewModel
    {
        public OfflineRewardsViewModel(ILifetimeScope scope) : base(scope)
        {
            AccountDashboardViewModel = Scope.Resolve<AccountDashboardViewModel>();

            OfflineViewModel = new OfflineViewModel(Scope);

            PushNotificationPromptViewModel = new PushNotificationPromptViewModel(Scope);

            TryAgainCommand = OfflineViewModel.TryAgainCommand;

            AutoTrackTealiumPageView = true;
        }

        public OfflineViewModel OfflineViewModel { get; }

        public AccountDashboardViewModel AccountDashboardViewModel { get; }

        public PushNotificationPromptViewModel PushNotificationPromptViewModel { get; }

        public override async Task Initialize()
        {
            await base.Initialize();
            await PushNotificationPromptViewModel.Initialize();

            Analytics.MeasureScreen(AnalyticsScreenNames.OfflineLoyalty);
        }
    }
}
