using Autofac;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using Lanrovo.Framework.Enums.Customer;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.Messages;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    /// <summary>
    /// The signed-in customer's membership, shared by every subscription panel and page (it is
    /// registered as a single instance). It holds what SubscriptionsClient.SubscriptionsMainV3
    /// returns, the texts built from it and from Account.Instance, and the commands that lead to
    /// the pause, delay, resume, reactivate, upgrade, change and cancel screens.
    /// </summary>
    public partial class SubscriptionsMainViewModel : TalvabexViewModel
    {
        #region Fields

        private Task _loading;

        [ObservableProperty]
        private List<Benefits> _benefitsList = new List<Benefits>();

        [ObservableProperty]
        private decimal _movieClubPrice;

        [ObservableProperty]
        private int _pauseDuration;

        [ObservableProperty]
        private DateTime _nextBillingDate;

        [ObservableProperty]
        private bool _isCourtesyActive;

        [ObservableProperty]
        private string _courtesyActiveMessage;

        [ObservableProperty]
        private int _unPausePhase;

        [ObservableProperty]
        private bool _canDelayBilling;

        [ObservableProperty]
        private bool _isInDelayBillingPeriod;

        [ObservableProperty]
        private bool _isInMCPRequalify;

        [ObservableProperty]
        private bool _showTierWelcome;

        [ObservableProperty]
        private string _currentTierWelcomeMessage;

        [ObservableProperty]
        private SubscriptionTier _currentTier;

        [ObservableProperty]
        private Bulletin _customerBulletin;

        [ObservableProperty]
        private decimal _cumulativeSavings;

        [ObservableProperty]
        private string _regionalPricingMessage;

        #endregion

        #region Constructors

        public SubscriptionsMainViewModel(ILifetimeScope scope) : base(scope)
        {
            // ViewModel scope: ForcedPauseViewModel runs these from inside its own (global)
            // commands, which a global scope would silently drop.
            DelayBillingCommand = SetupAsyncCommand(DelayBilling, false, true, CommandCoordinatorScope.ViewModel);
            ResumeMembershipCommand = SetupAsyncCommand(ResumeMembership, false, true, CommandCoordinatorScope.ViewModel);
            ReactivateMembershipCommand = SetupAsyncCommand(ReactivateMembership, false, true, CommandCoordinatorScope.ViewModel);
            UpgradeMembershipCommand = SetupAsyncCommand(UpgradeMembership, false, true, CommandCoordinatorScope.ViewModel);
            PauseMembershipCommand = SetupAsyncCommand(PauseMembership, false, true, CommandCoordinatorScope.ViewModel);
            ChangeMembershipCommand = SetupAsyncCommand(ChangeMembership, false, true, CommandCoordinatorScope.ViewModel);
            CancelMembershipCommand = SetupAsyncCommand(CancelMembership, false, true, CommandCoordinatorScope.ViewModel);

            // One instance serves every customer of the app's life, so a sign-in or sign-out
            // drops the previous customer's membership; the next caller loads it again.
            Account.Instance.LoginStateChanged += (sender, args) => ClearData();
        }

        #endregion

        #region Properties

        /// <summary>
        /// The benefits of the program the customer is in now.
        /// </summary>
        public List<Benefits> CurrentCustomerBenefits =>
            BenefitsList.Where(b => b.Program == Account.Instance.CustomerAcctStatus.Program).ToList();

        public bool ShowRegionalPricingMessage => !string.IsNullOrWhiteSpace(RegionalPricingMessage);

        /// <summary>
        /// Shown with the savings panel only when there is a total to show.
        /// </summary>
        public bool ShowSavingsSection => !ShowTryAgain && CumulativeSavings > 0;

        public string CumulativeSavingsHeaderText => $"{CustomerProgramDisplayName} Savings";

        /// <summary>
        /// "C" uses the current culture's currency format, so 42.5 shows as "$42.50" under en-US.
        /// </summary>
        public string CumulativeSavingsDetailText => $"You've saved {CumulativeSavings:C} as a {CustomerProgramDisplayName} member.";

        /// <summary>
        /// For a cancelled membership: the day its benefits end.
        /// </summary>
        public string CancelBenefitsText =>
            $"Your {CustomerProgramDisplayName} benefits end on {Account.Instance.CustomerAcctStatus.NextBillingDate.FormatDate()}.";

        /// <summary>
        /// For a cancelled membership with credits left: use them before the benefits end. Empty
        /// without credits, so the benefits text shows instead.
        /// </summary>
        public string CancelCreditText
        {
            get
            {
                var credits = CreditsCount;
                if (credits < 1)
                {
                    return string.Empty;
                }
                return $"You have {credits} {(credits == 1 ? "credit" : "credits")} left. Use {(credits == 1 ? "it" : "them")} before your benefits end on {Account.Instance.CustomerAcctStatus.NextBillingDate.FormatDate()}.";
            }
        }

        public string TotalCreditsMessage
        {
            get
            {
                var credits = CreditsCount;
                return $"You have {credits} {(credits == 1 ? "credit" : "credits")} to use.";
            }
        }

        /// <summary>
        /// A new credit comes with each billing.
        /// </summary>
        public string NextCreditArrivalDateFormatted => NextBillingDate.FormatDate();

        public string BuyAddOnTicketsMessage => $"Until then, buy add-on tickets at {CustomerProgramDisplayName} member pricing.";

        public bool ShowUpgradeButton => !ShowTryAgain && Account.Instance.CustomerAcctStatus.CanUpgrade;

        public bool ShowReactivateButton => Account.Instance.CustomerAcctStatus.CanReactivate;

        /// <summary>
        /// During a courtesy pause the membership can only be resumed while billing is delayed.
        /// </summary>
        public bool ShowResumeMembershipButton =>
            Account.Instance.CustomerAcctStatus.CanResume && (!IsCourtesyActive || IsInDelayBillingPeriod);

        public bool CanPause =>
            Account.Instance.CustomerAcctStatus.IsActive && !Account.Instance.CustomerAcctStatus.HasPendingPause && !IsCourtesyActive;

        public bool ShowChangeMembership => Account.Instance.CustomerAcctStatus.IsActive;

        public bool CanCancel => Account.Instance.CustomerAcctStatus.CanCancel;

        private static int CreditsCount => Account.Instance.AccountSummary?.CreditsCount ?? 0;

        #endregion

        #region Commands

        public ICommand DelayBillingCommand { get; }

        public ICommand ResumeMembershipCommand { get; }

        public ICommand ReactivateMembershipCommand { get; }

        public ICommand UpgradeMembershipCommand { get; }

        public ICommand PauseMembershipCommand { get; }

        public ICommand ChangeMembershipCommand { get; }

        public ICommand CancelMembershipCommand { get; }

        private async Task DelayBilling()
        {
            // The delay screen reads the price and pause length from here.
            await EnsureData();
            await Navigate<DelayBillingViewModel, DelayBillingViewModel.Parameters>(new DelayBillingViewModel.Parameters(this));
        }

        private async Task ResumeMembership()
        {
            // The confirmation screen lists the Movie Club benefits and the price from here.
            await EnsureData();
            await Navigate<ResumeMembershipConfirmationViewModel, ResumeMembershipConfirmationViewModel.Parameters>(new ResumeMembershipConfirmationViewModel.Parameters(this));
        }

        private async Task ReactivateMembership()
        {
            await Reactivate(this);
        }

        /// <summary>
        /// A Movie Fan joins through the sign-up page; a member moves up to Movie Club.
        /// </summary>
        private async Task UpgradeMembership()
        {
            if (Account.Instance.CustomerAcctStatus.Program == Program.Loyalty)
            {
                await Navigate<SubscriptionsSignupViewModel>();
                return;
            }

            await EnsureData();
            await Navigate<MovieClubUpgradeViewModel, MovieClubUpgradeViewModel.MovieClubUpgradeViewModelParameters>(
                new MovieClubUpgradeViewModel.MovieClubUpgradeViewModelParameters(this, Program.MovieClub));
        }

        private async Task PauseMembership()
        {
            await Navigate<SubscriptionPauseViewModel>();
        }

        private async Task ChangeMembership()
        {
            await Navigate<SubscriptionChangePlanViewModel>();
        }

        private async Task CancelMembership()
        {
            await Navigate<SubscriptionsCancelViewModel, SubscriptionsCancelViewModel.Parameters>(new SubscriptionsCancelViewModel.Parameters(this));
        }

        #endregion

        #region Loading

        /// <summary>
        /// With loadData false only the state is reset; the caller loads through GetData.
        /// IsInitialized turns true once a load succeeds.
        /// </summary>
        public async Task Initialize(bool loadData = true)
        {
            await base.Initialize();
            IsInitialized = false;

            if (loadData)
            {
                await GetData();
            }
        }

        /// <summary>
        /// Loads the membership again. A load already running is shared rather than repeated.
        /// Errors are logged and show the try-again panels instead of being thrown.
        /// </summary>
        public Task GetData()
        {
            if (_loading == null || _loading.IsCompleted)
            {
                _loading = LoadData();
            }
            return _loading;
        }

        private async Task LoadData()
        {
            ShowTryAgain = false;
            try
            {
                IsBusy = true;

                if (!Account.Instance.IsLoggedIn)
                {
                    ClearData();
                    return;
                }

                var response = await new SubscriptionsClient().SubscriptionsMainV3(Account.Instance.Customer.Id);
                var data = response?.Data ?? throw new InvalidOperationException("SubscriptionsMainV3 returned no data.");

                BenefitsList = data.BenefitsList ?? new List<Benefits>();
                MovieClubPrice = data.MovieClubPrice;
                PauseDuration = data.PauseDuration;
                NextBillingDate = data.NextBillingDate;
                IsCourtesyActive = data.IsCourtesyActive;
                CourtesyActiveMessage = data.CourtesyActiveMessage;
                UnPausePhase = data.UnPausePhase;
                CanDelayBilling = data.CanDelayBilling;
                IsInDelayBillingPeriod = data.IsInDelayBillingPeriod;
                IsInMCPRequalify = data.IsInMCPRequalify;
                ShowTierWelcome = data.ShowTierWelcome;
                CurrentTierWelcomeMessage = data.CurrentTierWelcomeMessage;
                CurrentTier = data.CurrentTier;
                CustomerBulletin = data.CustomerBulletin;
                CumulativeSavings = data.CumulativeSavings;
                RegionalPricingMessage = data.RegionalPricingMessage;

                IsInitialized = true;
            }
            catch (Exception ex)
            {
                ShowTryAgain = true;
                MobileApp.Instance.LogException(ex);
            }
            finally
            {
                IsBusy = false;
                // The texts and flags above are computed, so they are announced here.
                RaiseAllPropertiesChanged();
            }
        }

        private async Task EnsureData()
        {
            if (!IsInitialized || ShowTryAgain)
            {
                await GetData();
            }
        }

        private void ClearData()
        {
            IsInitialized = false;
            BenefitsList = new List<Benefits>();
            MovieClubPrice = 0;
            PauseDuration = 0;
            NextBillingDate = DateTime.MinValue;
            IsCourtesyActive = false;
            CourtesyActiveMessage = null;
            UnPausePhase = 0;
            CanDelayBilling = false;
            IsInDelayBillingPeriod = false;
            IsInMCPRequalify = false;
            ShowTierWelcome = false;
            CurrentTierWelcomeMessage = null;
            CurrentTier = null;
            CustomerBulletin = null;
            CumulativeSavings = 0;
            RegionalPricingMessage = null;
            RaiseAllPropertiesChanged();
        }

        #endregion

        #region Resume and reactivate

        /// <summary>
        /// Opens the welcome-back screen with the benefits of the program the customer is back in.
        /// </summary>
        public async Task ResumeWelcomeBack()
        {
            var benefits = BenefitsList.FirstOrDefault(b => b.Program == Account.Instance.CustomerAcctStatus.Program)
                ?? BenefitsList.FirstOrDefault(b => b.Program == Program.MovieClub)
                ?? new Benefits();

            await Navigate<ResumeMembershipWelcomeBackViewModel, ResumeMembershipWelcomeBackViewModel.Parameters>(new ResumeMembershipWelcomeBackViewModel.Parameters(benefits));
        }

        /// <summary>
        /// Resumes a paused (or pause-pending, or billing-delayed) membership. Progress, alerts and
        /// errors show through the confirmation screen. True when the membership was resumed.
        /// </summary>
        public static async Task<bool> ResumeMembershipHelper(ResumeMembershipConfirmationViewModel viewModel)
        {
            // Action has no Resume value; Reactivate is the action that makes a membership active
            // again.
            var confirmation = await ChangeMembershipHelper(viewModel, Framework.Enums.Subscriptions.Action.Reactivate,
                "Resuming ...", "Unable to resume.", "There was a problem while resuming your membership.");
            return confirmation != null;
        }

        /// <summary>
        /// Reactivates a cancelled membership and shows the confirmation. True when the membership
        /// was reactivated.
        /// </summary>
        public static Task<bool> ReactivateMembershipHelper(ReactivateMembershipViewModel viewModel)
        {
            return Reactivate(viewModel);
        }

        private static async Task<bool> Reactivate(TalvabexViewModel viewModel)
        {
            var confirmation = await ChangeMembershipHelper(viewModel, Framework.Enums.Subscriptions.Action.Reactivate,
                "Reactivating ...", "Unable to reactivate.", "There was a problem while reactivating your membership.");
            if (confirmation == null)
            {
                return false;
            }

            try
            {
                await viewModel.Navigate<SubscriptionsChangeMembershipConfirmationViewModel, SubscriptionsChangeMembershipConfirmationViewModel.Parameters>(
                    new SubscriptionsChangeMembershipConfirmationViewModel.Parameters
                    {
                        ConfirmationJson = JsonConvert.SerializeObject(confirmation),
                        Action = Framework.Enums.Subscriptions.Action.Reactivate
                    });
            }
            catch (Exception ex)
            {
                // The membership is reactivated either way; only the confirmation failed to open.
                MobileApp.Instance.LogException(ex);
            }
            return true;
        }

        /// <summary>
        /// Sends the change, then refreshes the status and summary before telling the other screens,
        /// so they read the new state. Returns the confirmation, or null after an alert.
        /// </summary>
        private static async Task<ChangeMembershipConfirmation> ChangeMembershipHelper(TalvabexViewModel viewModel,
            Framework.Enums.Subscriptions.Action action, string progressMessage, string errorTitle, string errorMessage)
        {
            try
            {
                viewModel.IsBusy = true;
                viewModel.ShowProgress(progressMessage);

                var response = await new SubscriptionsClient().ChangeMembership(Account.Instance.Customer.Id, action);
                if (response?.Data?.Success != true)
                {
                    viewModel.DismissProgress();
                    viewModel.ShowAlert(errorTitle, errorMessage, "OK");
                    return null;
                }

                // Cached subscription answers older than this change are stale now.
                ServiceClientCache.Instance.AccountLastChangedUtc = DateTime.UtcNow;
                await Account.Instance.RefreshSubscriptionStatus();
                await Account.Instance.RefreshAccountSummary(false);

                WeakReferenceMessenger.Default.Send(new SubscriptionMembershipChangedMessage(true));
                return response.Data;
            }
            catch (Exception ex)
            {
                viewModel.HandleException(ex, errorTitle);
                return null;
            }
            finally
            {
                viewModel.IsBusy = false;
                viewModel.DismissProgress();
            }
        }

        #endregion
    }
}
