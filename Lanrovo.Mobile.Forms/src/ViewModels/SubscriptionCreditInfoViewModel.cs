/*
 * Shows a panel with the member's credit balance, or with the date the next credit arrives. The
 * message text comes from the SubscriptionsMainViewModel passed in, and the pass count comes from
 * an AccountDashboardViewModel resolved from the scope. Its own properties are re-raised whenever
 * that dashboard's PassesAvailable changes, and Stop detaches the handler. Try-again state is
 * combined from both sources once at construction, and the retry command is supplied by the
 * caller.
 */
using Autofac;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.Views;
using System;
using System.ComponentModel;
using System.Windows.Input;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class SubscriptionCreditInfoViewModel : SubscriptionsBaseViewModel
    {
        #region Fields

        private readonly AccountDashboardViewModel _accountDashboardViewModel;
        private readonly SubscriptionsMainViewModel _subscriptionsMainVM;

        #endregion

        #region Properties

        public string TotalCreditsMessage => _subscriptionsMainVM.TotalCreditsMessage;
        public string NextCreditArrivesMessageLine1 => "Your next credit arrives";
        public string NextCreditArrivesMessageLine2 => _subscriptionsMainVM.NextCreditArrivalDateFormatted;
        public string BuyAddonTicketsMessage => _subscriptionsMainVM.BuyAddOnTicketsMessage;
        public ICommand NavigateToViewCommand { get; }

        /// <summary>
        /// Exactly one of this and ShowNextCreditMessage is true for any count. A count of 1 or
        /// more shows the balance; 0 or less shows the next-credit message.
        /// </summary>
        public bool ShowCreditsMessage => _accountDashboardViewModel.PassesAvailable > 0;

        public bool ShowNextCreditMessage => _accountDashboardViewModel.PassesAvailable < 1;

        #endregion

        #region Constructors

        public SubscriptionCreditInfoViewModel(ILifetimeScope scope, SubscriptionsMainViewModel subscriptionsMainView, ICommand tryAgainCommand) : base(scope)
        {
            _subscriptionsMainVM = subscriptionsMainView;

            _accountDashboardViewModel = Scope.Resolve<AccountDashboardViewModel>();
            _accountDashboardViewModel.PropertyChanged += HandleAccountDashboardViewModel_PropertyChanged;
            // Evaluated once here. Later changes to either source's ShowTryAgain are not
            // reflected.
            ShowTryAgain = _accountDashboardViewModel.ShowTryAgain || _subscriptionsMainVM.ShowTryAgain;
            TryAgainHeaderText = "Your Credits";
            TryAgainHelpText = "Unable to download credit balance";
            TryAgainCommand = tryAgainCommand;

            NavigateToViewCommand = SetupCommand<string>(NavigateToViewHandler);

            RaiseAllPropertiesChanged();
        }
        #endregion

        #region Methods

        private void HandleAccountDashboardViewModel_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            // Changes to any other dashboard property are ignored.
            if (eventArgs.PropertyName == nameof(AccountDashboardViewModel.PassesAvailable))
            {
                RaiseAllPropertiesChanged();
            }
        }

        public override void Stop()
        {
            // The handler is removed before base.Stop. The dashboard view model comes from the
            // scope and its event would otherwise keep this instance referenced and still
            // receiving notifications.
            _accountDashboardViewModel.PropertyChanged -= HandleAccountDashboardViewModel_PropertyChanged;
            base.Stop();
        }
        #endregion

        #region Commands

        private void NavigateToViewHandler(string parameter)
        {
            // The comparison ignores case through ToLower. Any other value does nothing, and a
            // null parameter throws.
            if (parameter.ToLower() == "choosemovie")
            {
                SetActiveTab(MainPageTab.Movies);
            }
        }
        #endregion
    }
}
