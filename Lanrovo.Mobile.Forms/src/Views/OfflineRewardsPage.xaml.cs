/*
 * Page that gives each child view its own part of the page view model and stops those children
 * when the page stops.
 */
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class OfflineRewardsPage : TalvabexContentPage<OfflineRewardsViewModel>
    {
        public OfflineRewardsPage()
        {
            InitializeComponent();
        }

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();

            // Setting BindingContext directly replaces the context the child would otherwise
            // inherit from the page.
            AccountDashboardView.BindingContext = ViewModel.AccountDashboardViewModel;

            // The retry view pairs the dashboard view model with the page's TryAgainCommand.
            var tryAgainVm = new AccountSummaryErrorViewModel(ViewModel.AccountDashboardViewModel, ViewModel.TryAgainCommand);

            AccountDashboardView.SetTryAgainViewModel(tryAgainVm);

            OfflineView.BindingContext = ViewModel.OfflineViewModel;
            PushNotificationPromptTemplate.ViewModel = ViewModel.PushNotificationPromptViewModel;
        }

        public override void Stop()
        {
            // The base page stops first, then the dashboard and prompt children.
            base.Stop();

            AccountDashboardView.Stop();
            PushNotificationPromptTemplate.Stop();
        }
    }
}
