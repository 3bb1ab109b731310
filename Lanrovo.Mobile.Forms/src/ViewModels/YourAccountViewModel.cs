/*
 * Account hub screen that shows the customer greeting and membership flags and exposes one command
 * per account destination. The constructor subscribes to the shared Account's ProfileUpdated and
 * LoginStateChanged events, and Stop removes both handlers. ProfileUpdated refreshes the greeting,
 * and a change to the logged-out state closes the screen on the main thread. Most destinations go
 * through ValidateUserThenNavigate, which awaits ValidatedUser and navigates only if it returns
 * true. Email and password changes go to MFA verification first when the customer is enrolled,
 * while transaction lists, membership, reward history, rewards and benefits navigate without
 * validation. Initialize resolves the dashboard child view model.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using Lanrovo.Framework.Enums.Loyalty;
using Lanrovo.Mobile.Forms.Enums;
using Lanrovo.Mobile.Forms.Services;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    /// <summary>
    /// Besides subscribing to LoginStateChanged itself, the class implements ICloseOnSignOut.
    /// </summary>
    public class YourAccountViewModel : TalvabexViewModel, ICloseOnSignOut
    {

        /// <summary>
        /// Backing field for AccountDashboardViewModel; null until Initialize resolves it.
        /// </summary>
        private AccountDashboardViewModel dashboardViewModel;

        /// <summary>
        /// Both flags read app settings on every get.
        /// </summary>
        public bool ShowViewStoreCredit { get { return MobileApp.Instance.Settings.ShowStoreCredit; } }
        /// <summary>
        /// True only when the RSA public key setting is non-blank.
        /// </summary>
        public bool ShowDefaultPayment { get { return !String.IsNullOrWhiteSpace(MobileApp.Instance.Settings.RsaPublicKey); } }

        public YourAccountViewModel(ILifetimeScope scope)
            : base(scope)
        {
            Title = "Your Account";
            InAppMessagePageName = "YourAccount";

            GoToPersonalInformationCommand = SetupAsyncCommand(GoToPersonalInformation, false, true, commandCoordinatorScope: CommandCoordinatorScope.ViewModel);
            EditEmailAddressCommand = SetupAsyncCommand(EditEmailAddress, false, false, commandCoordinatorScope: CommandCoordinatorScope.ViewModel);
            ChangePasswordCommand = SetupAsyncCommand(ChangePassword, false, false, commandCoordinatorScope: CommandCoordinatorScope.ViewModel);
            ManageMFAEnrollmentCommand = SetupAsyncCommand(ManageMFAEnrollment, false, false, commandCoordinatorScope: CommandCoordinatorScope.ViewModel);
            EditShippingAddressCommand = SetupAsyncCommand(EditShippingAddress, false, false, commandCoordinatorScope: CommandCoordinatorScope.ViewModel);
            SavedPaymentMethodsCommand = SetupAsyncCommand(SavedPaymentMethodsHandler, false, true, commandCoordinatorScope: CommandCoordinatorScope.ViewModel);
            EditEmailSubscriptionsCommand = SetupAsyncCommand(EditEmailSubscriptions, false, true, commandCoordinatorScope:CommandCoordinatorScope.ViewModel);
            ManageGiftCardsCommand = SetupAsyncCommand(ManageGiftCardsHandler, false, true, commandCoordinatorScope: CommandCoordinatorScope.ViewModel);
            ViewUpcomingTicketsCommand = SetupAsyncCommand(ViewUpcomingTickets, false, true, commandCoordinatorScope: CommandCoordinatorScope.ViewModel);
            ViewRecurringPaymentsCommand = SetupAsyncCommand(ViewRecurringPayments, false, true, commandCoordinatorScope: CommandCoordinatorScope.ViewModel);
            ViewAllTransactionsCommand = SetupAsyncCommand(ViewAllTransactions, false, true, commandCoordinatorScope: CommandCoordinatorScope.ViewModel);
            ViewStoreCreditCommand = SetupAsyncCommand(ViewStoreCreditHandler, false, false, commandCoordinatorScope: CommandCoordinatorScope.ViewModel);
            ManageMembershipCommand = SetupAsyncCommand(ManageMembershipHandler, false, false, commandCoordinatorScope: CommandCoordinatorScope.ViewModel);
            MovieRewardHistoryCommand = SetupAsyncCommand(MovieRewardHistoryHandler, false, false, commandCoordinatorScope: CommandCoordinatorScope.ViewModel);
            YourRewardsCommand = SetupAsyncCommand(YourRewardsHandler, false, false, commandCoordinatorScope: CommandCoordinatorScope.ViewModel);
            ShowBenefitsCommand = SetupAsyncCommand(ShowBenefitsHandler, false, false, commandCoordinatorScope: CommandCoordinatorScope.ViewModel);

            // The singleton Account keeps references to these handlers until Stop removes them, so
            // the view model remains reachable until Stop runs.
            Account.Instance.ProfileUpdated += ProfileUpdated;
            Account.Instance.LoginStateChanged += OnLoginStateChanged;

            AutoTrackTealiumPageView = true;
        }

        /// <summary>
        /// Acts only on logout; a login event passes through with no effect.
        /// </summary>
        private async void OnLoginStateChanged(object sender, LoginStateChangedArgs e)
        {
            if (!Account.Instance.IsLoggedIn)
            {
                // Close is dispatched through Device.InvokeOnMainThreadAsync, so it runs on the UI
                // thread whichever thread raised the event.
                await Device.InvokeOnMainThreadAsync(async () =>
                {
                    return await Close();
                });
            }
        }

        public string CustomerText => Account.Instance.CustomerGreeting;

        /// <summary>
        /// Reads IsInMCP from the shared account on every get.
        /// </summary>
        public bool IsTieredMember => Account.Instance.IsInMCP;

        public AccountDashboardViewModel AccountDashboardViewModel
        {
            get => dashboardViewModel;
            protected set
            {
                dashboardViewModel = value; 
                RaisePropertyChanged(nameof(AccountDashboardViewModel));
                
            }
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            // Resolved after base.Initialize; the setter raises a change so a bound view picks up
            // the new dashboard.
            this.AccountDashboardViewModel = Scope.Resolve<AccountDashboardViewModel>();

            Analytics.MeasureScreen(AnalyticsScreenNames.YourAccount);
        }

        public override void Stop()
        {
            // Both handlers added in the constructor are removed before the base Stop runs.
            Account.Instance.ProfileUpdated -= ProfileUpdated;
            Account.Instance.LoginStateChanged -= OnLoginStateChanged;
            base.Stop();
        }

        public ICommand GoToPersonalInformationCommand { get; }
		private async Task GoToPersonalInformation()
		{
			await ValidateUserThenNavigate<UpdateProfileViewModel>();
        }

        public ICommand EditEmailAddressCommand { get; }
        private async Task EditEmailAddress()
        {
            // Reads Customer without a null check. Enrolled users are sent to MFA verification
            // with ChangeEmail as the requester instead of going through ValidateUser.
            if (Account.Instance.Customer.MFAEnrolled)
			{
                var previewViewModelParams = new MFAVerifyViewModel.Parameters()
                {
                    verifyMode = MFAVerifyMode.AccountInfoChange,
                    RequestedBy = MustBeLoggedInPages.ChangeEmail
                };

                await NavigateModal<MFAVerifyViewModel, MFAVerifyViewModel.Parameters>(previewViewModelParams);
            }
            else
            {
                // Not enrolled: validate first, then open the email editor as a modal that can be
                // closed.
                await ValidateUserThenNavigate<UpdateEmailViewModel>(true, true);
            }
        }

        public ICommand ChangePasswordCommand { get; }
        private async Task ChangePassword()
        {
            // Same split as EditEmailAddress, using the ChangePassword requester and the password
            // screen.
            if (Account.Instance.Customer.MFAEnrolled)
            {
                var previewViewModelParams = new MFAVerifyViewModel.Parameters()
                {
                    verifyMode = MFAVerifyMode.AccountInfoChange,
                    RequestedBy = MustBeLoggedInPages.ChangePassword
                };

                await NavigateModal<MFAVerifyViewModel, MFAVerifyViewModel.Parameters>(previewViewModelParams);
            }
            else
            {
                await ValidateUserThenNavigate<ChangePasswordViewModel>(useModal: true, allowModalClose: true);
            }
        }

        public ICommand ManageMFAEnrollmentCommand { get; }
        private async Task ManageMFAEnrollment()
        {
            await ValidateUserThenNavigate<MFAManageEnrollmentViewModel>();
        }

        public ICommand EditShippingAddressCommand { get; }
        private async Task EditShippingAddress()
        {
            // Positional arguments: useModal true and allowModalClose true.
            await ValidateUserThenNavigate<ChangeShippingAddressViewModel>(true, true);
        }

        public ICommand SavedPaymentMethodsCommand { get; }
        private async Task SavedPaymentMethodsHandler()
        {
            await ValidateUserThenNavigate<SavedPaymentsViewModel>();
        }

        public ICommand EditEmailSubscriptionsCommand { get; }
        private async Task EditEmailSubscriptions()
        {
            await ValidateUserThenNavigate<EmailSubscriptionsViewModel>();
        }

        public ICommand ManageGiftCardsCommand { get; }
        private async Task ManageGiftCardsHandler()
        {
            // Gift cards open in NoGifting mode through the parameterized validation overload.
            var parameters = new YourGiftCardsViewModel.Parameters()
            {
                Mode = GiftCardMode.NoGifting
            };
            await ValidateUserThenNavigate<YourGiftCardsViewModel, YourGiftCardsViewModel.Parameters>(parameters);
        }

        public ICommand ViewUpcomingTicketsCommand { get; }
        private async Task ViewUpcomingTickets()
        {
            // The three transaction commands open the same TransactionsViewModel and differ only
            // in DisplayFilter; none of them validates the user first.
            var parameters = new TransactionsViewModel.Parameters()
            {
                DisplayFilter = TransactionsViewModel.DisplayFilter.UpcomingTickets
            };

            await Navigate<TransactionsViewModel, TransactionsViewModel.Parameters>(parameters);
        }

        public ICommand ViewRecurringPaymentsCommand { get; }
        private async Task ViewRecurringPayments()
        {
            var parameters = new TransactionsViewModel.Parameters()
            {
                DisplayFilter = TransactionsViewModel.DisplayFilter.Recurring
            };

            await Navigate<TransactionsViewModel, TransactionsViewModel.Parameters>(parameters);
        }

        public ICommand ViewAllTransactionsCommand { get; }
        private async Task ViewAllTransactions()
        {
            var parameters = new TransactionsViewModel.Parameters()
            {
                DisplayFilter = TransactionsViewModel.DisplayFilter.All
            };

            await Navigate<TransactionsViewModel, TransactionsViewModel.Parameters>(parameters);
        }

        public ICommand ViewStoreCreditCommand { get; }
        private async Task ViewStoreCreditHandler()
        {
            await ValidateUserThenNavigate<ViewStoreCreditViewModel>();
        }

        private void ProfileUpdated(object sender, EventArgs eventArgs)
        {
            RaisePropertyChanged(nameof(CustomerText));
        }

        public ICommand ManageMembershipCommand { get; }
        private async Task ManageMembershipHandler()
        {
            await Navigate<MovieRewardsMembershipManagementViewModel>();
        }

        public ICommand MovieRewardHistoryCommand { get; }
        private async Task MovieRewardHistoryHandler()
        {
            // The reward history opens on the Points panel.
            var parameter = new MovieRewardsHistoryViewModel.MovieRewardsHistoryViewModelParameters(DefaultPanel.Points);
            await Navigate<MovieRewardsHistoryViewModel, MovieRewardsHistoryViewModel.MovieRewardsHistoryViewModelParameters>(parameter);
        }

        public ICommand YourRewardsCommand { get; }
        private async Task YourRewardsHandler()
        {
            // Returns silently when no account summary is loaded.
            if (Account.Instance.AccountSummary == null) return;

            // A count of zero shows an alert instead of navigating; one or more opens the redeemed
            // rewards list.
            if (Account.Instance.AccountSummary.RedeemedRewardsCount < 1)
            {
                ShowAlert("Your Rewards", "You must have redeemed rewards to use this feature.", "OK");
            }
            else
            {
                var parameters = new LoyaltyRewardsViewModel.Parameters()
                {
                    Mode = Mode.RedeemedRewards
                };
                await Navigate<LoyaltyRewardsViewModel, LoyaltyRewardsViewModel.Parameters>(parameters);
            }
        }

        public ICommand ShowBenefitsCommand { get; }
        private async Task ShowBenefitsHandler()
        {
            await Navigate<BenefitsViewModel>();
        }

        /// <summary>
        /// allowModalClose matters only when useModal is true; the push navigation ignores it.
        /// </summary>
        private async Task ValidateUserThenNavigate<TViewModel>(bool useModal = false, bool allowModalClose = false) where TViewModel : class, ITalvabexViewModel
        {
            var validationResult = await ValidateUser();
            if (validationResult)
            {
                if(useModal)
                {
                    await NavigateModal<TViewModel>(allowModalClose);
                }
                else
                {
                    await Navigate<TViewModel>();
                }
            }
        }

        /// <summary>
        /// The parameterized overload always uses push navigation and never a modal.
        /// </summary>
        private async Task ValidateUserThenNavigate<TViewModel, TParameter>(TParameter parameter) where TViewModel : class, ITalvabexViewModel<TParameter>
        {
            var validationResult = await ValidateUser();
            if (validationResult)
            {
                await Navigate<TViewModel, TParameter>(parameter);
            }
        }

        private async Task<bool> ValidateUser()
        {
            // Builds the prompt title and message from the account's auth type and its scan
            // caption, then returns whatever ValidatedUser reports.
            return await ValidatedUser(string.Concat("Verify using ", Account.Instance.AuthType), String.Concat("Verify your ", Account.Instance.AuthTypeScanCaption, " to continue."));
        }

    }
}
