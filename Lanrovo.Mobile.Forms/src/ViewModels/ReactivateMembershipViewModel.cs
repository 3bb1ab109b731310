/*
 * Backs the membership reactivation panel. It takes texts, try-again state and the reactivation
 * call from the SubscriptionsMainViewModel passed in, and reads the pass count from an
 * AccountDashboardViewModel resolved from the scope. InitializeData decides what the panel shows
 * from the account status. It runs on Initialize, on every RefreshMessage until Stop unregisters,
 * and after a successful reactivation.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Lanrovo.Mobile.Forms.Extensions;
using CommunityToolkit.Mvvm.Messaging;
using Autofac;
using Lanrovo.Mobile.Forms.Messages;
using Lanrovo.Mobile.Forms.Views;
using Lanrovo.Framework.Enums.Customer;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class ReactivateMembershipViewModel : TalvabexViewModel
    {
        private readonly AccountDashboardViewModel _dashboardVM;
        /// <summary>
        /// This property is get-only with a false default; only the constructor can change it, by
        /// copying the subscriptions view model's savings flag.
        /// </summary>
        public bool ShowSavingsPanel { get; } = false;
        public SubscriptionsMainViewModel SubscriptionsMainVM { get; }

        public bool ShowMCLiteBenefitsPanel
        {
            get
            {
                // Computed from Account.Instance on every read and never raised by this class, so
                // bindings see a change only when something else refreshes them.
                return Account.Instance.CustomerAcctStatus.Program == Framework.Enums.Customer.Program.MovieClubLite;
            }
        }
        public string HeaderText { get; }
        public string DetailText { get; }

        private bool _showReactivationPanel = false;
        public bool ShowReactivationPanel
        {
            get => _showReactivationPanel;
            set => SetProperty(ref _showReactivationPanel, value);
        }

        private bool _showCreditsPanel = false;
        public bool ShowCreditsPanel
        {
            get => _showCreditsPanel;
            set => SetProperty(ref _showCreditsPanel, value);
        }

        private int _currentCredits = 0;
        public int CurrentCredits
        {
            get => _currentCredits;
            set => SetProperty(ref _currentCredits, value);
        }

        private string _expiringMembershipMessage;
        public string ExpiringMembershipMessage
        {
            get => _expiringMembershipMessage;
            set => SetProperty(ref _expiringMembershipMessage, value);
        }

        public ICommand ReactivateMembershipCommand { get; }

        public ICommand NavigateToViewCommand { get; }

        public ReactivateMembershipViewModel(ILifetimeScope scope, SubscriptionsMainViewModel subscriptionsMainViewModel, ICommand tryAgainCommand) : base(scope)
        {
            // Autofac's Resolve throws if AccountDashboardViewModel is not registered in the
            // scope.
            _dashboardVM = Scope.Resolve<AccountDashboardViewModel>();

            TryAgainCommand = tryAgainCommand;
            // These values are copied once at construction. HeaderText and DetailText stay null
            // when the savings panel is hidden.
            ShowTryAgain = subscriptionsMainViewModel.ShowTryAgain;
            ShowSavingsPanel = subscriptionsMainViewModel.ShowSavingsSection;
            if (ShowSavingsPanel)
            {
                HeaderText = subscriptionsMainViewModel.CumulativeSavingsHeaderText;
                DetailText = subscriptionsMainViewModel.CumulativeSavingsDetailText;
            }
            SubscriptionsMainVM = subscriptionsMainViewModel;
            ReactivateMembershipCommand = SetupAsyncCommand(ReactivateMembershipAsync);
            NavigateToViewCommand = SetupCommand(NavigateToViewHandler);

            WeakReferenceMessenger.Default.Register<RefreshMessage>(this, (r, msg) =>
            {
                InitializeData();
            });
        }

        public override Task Initialize()
        {
            InitializeData();
            // Completes synchronously and sets IsInitialized itself, without calling
            // base.Initialize.
            IsInitialized = true;
            return Task.CompletedTask;
        }

        public override void Stop()
        {
            base.Stop();
            WeakReferenceMessenger.Default.UnregisterAll(this);
        }

        private void InitializeData()
        {
            // When the account cannot reactivate, only this flag changes; the credits and the
            // message keep any values from an earlier run.
            ShowReactivationPanel = Account.Instance.CustomerAcctStatus.CanReactivate;
            if (ShowReactivationPanel)
            {
                IsBusy = true;
                try
                {
                    if (SubscriptionsMainVM != null)
                    {
                        ExpiringMembershipMessage = SubscriptionsMainVM.CancelBenefitsText;
                        // A non-blank CancelCreditText overrides CancelBenefitsText.
                        if (!string.IsNullOrWhiteSpace(SubscriptionsMainVM.CancelCreditText))
                        {
                            ExpiringMembershipMessage = SubscriptionsMainVM.CancelCreditText;
                        }
                    }

                    if (_dashboardVM.PassesAvailable.HasValue)
                    {
                        // Only a positive pass count shows the credits panel. A null or zero count
                        // leaves ShowCreditsPanel and CurrentCredits untouched, including any
                        // values set by an earlier run.
                        if(_dashboardVM.PassesAvailable.Value > 0)
                        {
                            ShowCreditsPanel = true;
                            CurrentCredits = _dashboardVM.PassesAvailable.Value;
                        }
                    }
                }
                catch (Exception)
                {
                    // A failure hides the panel and rethrows; the finally block clears IsBusy in
                    // either case.
                    ShowReactivationPanel = false;
                    throw;
                }
                finally
                {
                    IsBusy = false;
                }
            }
        }

        private async Task ReactivateMembershipAsync()
        {
            // On failure nothing is refreshed. On success, InitializeData re-reads CanReactivate,
            // which can hide the panel.
            var isSuccess = await SubscriptionsMainViewModel.ReactivateMembershipHelper(this);
            if (isSuccess)
            {
                InitializeData();
            }
        }

        private void NavigateToViewHandler()
        {
            SetActiveTab(MainPageTab.Movies, null);
        }

    }
}
