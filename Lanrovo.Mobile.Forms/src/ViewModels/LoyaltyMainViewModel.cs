/*
 * Drives the loyalty rewards screen. It holds the member's points, featured and redeemed rewards,
 * and a points-expiration notice as bindable properties, and exposes commands that open reward
 * details, history, the FAQ, sign-in and registration. Initialize takes starting point counts from
 * a resolved AccountDashboardViewModel, then GetData calls LoadData with the signed-in customer's
 * id, or -1 for a guest. LoadData fetches from LoyaltyClient, rebuilds the per-reward view-model
 * lists, and in its finally block marks the first load attempt complete so the visibility flags
 * can turn on. Redemption events from three other view models, subscribed in the constructor and
 * removed in Stop, send a message and trigger a reload.
 */
using Autofac;
using Lanrovo.Framework;
using Lanrovo.Framework.Enums;
using Lanrovo.Framework.Enums.Loyalty;
using Lanrovo.Framework.Enums.Mobile;
using Lanrovo.Mobile.Common;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.Messages;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Input;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class LoyaltyMainViewModel : TalvabexViewModel, ICloseOnSignOut
    {
        #region Properties

        /// <summary>
        /// Resolved from Scope in Initialize and read only there, to seed PointsAvailable and
        /// TotalRedeemedRewardsCount before the network load.
        /// </summary>
        AccountDashboardViewModel _dashboardVM;
        /// <summary>
        /// Passed to the loyalty service as the number of available rewards to return, on both the
        /// guest and the signed-in path.
        /// </summary>
        const int AVAIL_REWARDS_RESULT_COUNT = 5;
        /// <summary>
        /// Passed to Summaryv3Async as the number of redeemed rewards to return; the guest path
        /// never uses it.
        /// </summary>
        const int REDEEM_REWARDS_RESULT_COUNT = 5;
        /// <summary>
        /// Sent as the origin only when an available reward is opened; the redeemed-reward and
        /// generic reward handlers pass an empty string instead.
        /// </summary>
        const string INVOKED_FROM = "Rewards Page";

        string _userName;
        public string UserName
        {
            get { return _userName; }
            set
            {
                // Returning early when the name is unchanged keeps bindings from refreshing each
                // time LoadData assigns the same first name again.
                if (_userName == value ||
                    (string.Equals(_userName, value, StringComparison.Ordinal)))
                    return;

                _userName = value;
                RaisePropertyChanged(nameof(UserName));
            }
        }

        bool _initialLoadAttemptComplete;
        public bool InitialLoadAttemptComplete
        {
            get { return _initialLoadAttemptComplete; }
            set
            {
                // The six Show flags below are computed getters with no setters, so this setter
                // raises each of them; without these events the sections would stay hidden after
                // the first load.
                if (_initialLoadAttemptComplete == value)
                    return;

                _initialLoadAttemptComplete = value;
                RaisePropertyChanged(nameof(ShowFeaturedRewards));
                RaisePropertyChanged(nameof(ShowFeaturedRewardsTitle));
                RaisePropertyChanged(nameof(ShowNoFeaturedRewardsText));
                RaisePropertyChanged(nameof(ShowYourRewards));
                RaisePropertyChanged(nameof(ShowYourRewardsTitle));
                RaisePropertyChanged(nameof(ShowNoYourRewardsText));
                RaisePropertyChanged(nameof(InitialLoadAttemptComplete));
            }
        }

		/// <summary>
		/// Works out to InitialLoadAttemptComplete alone: either the list shows or the no-rewards
		/// text shows. The title therefore appears once the first load attempt ends, even if that
		/// attempt failed.
		/// </summary>
		public bool ShowFeaturedRewardsTitle
		{
            get { return ShowFeaturedRewards || ShowNoFeaturedRewardsText; }
        }

        public bool ShowFeaturedRewards
        {
            // Example: a load that returns zero rewards gives false here, which makes
            // ShowNoFeaturedRewardsText true, so the empty-state text takes the list's place.
            get { return InitialLoadAttemptComplete && AvailableRewards != null && AvailableRewards.Count > 0; }
        }

        public bool ShowNoFeaturedRewardsText
        {
            get { return InitialLoadAttemptComplete && !ShowFeaturedRewards; }
        }

        public string FAQTitle => "Questions?";
        public string FAQDetails => "Get answers about points, rewards, and everything else Connections in the Lanrovo Connections FAQ.";
        public string FAQButtonTitle => "CONNECTIONS FAQ";

        /// <summary>
        /// IsInitialized becomes true only when LoadData finishes without an exception. A
        /// successful but empty load shows the no-rewards wording; a failed load shows the "unable
        /// to load" wording.
        /// </summary>
        public string NoFeaturedRewardsText
        {
            get { return IsInitialized ? "Currently there are no rewards available to redeem. Keep saving your points and check back soon for more rewards." : "Unable to load Featured Rewards at this time."; }
        }

        public bool ShowYourRewardsTitle
        {
            // Reduces to InitialLoadAttemptComplete && IsSignedIn, so guests never see this
            // section's title or its empty text.
            get { return ShowYourRewards || ShowNoYourRewardsText; }
        }

        public bool ShowYourRewards
        {
            // IsSignedIn is read live from Account on every get, so a sign-out hides the redeemed
            // list on the next property refresh even if RedeemedRewards still holds data.
            get { return InitialLoadAttemptComplete && RedeemedRewards != null && RedeemedRewards.Count > 0 && IsSignedIn; }
        }

        public bool ShowNoYourRewardsText
        {
            get { return InitialLoadAttemptComplete && !ShowYourRewards && IsSignedIn; }
        }

        public string NoYourRewardsText
        {
            // Chosen on IsInitialized the same way as NoFeaturedRewardsText: explanatory text
            // after a successful empty load, an error line after a failed one.
            get { return IsInitialized ? "Your redeemed rewards will be shown here while they’re active and can be used. Your past rewards that are no longer active (used coupons, expired rewards, ordered physical rewards) can be found in your Movie Rewards History." : "Unable to load Your Rewards at this time."; }
        }

        /// <summary>
        /// These three read the Account and MobileApp singletons on each get and raise no change
        /// events of their own; they refresh only through RaiseAllPropertiesChanged at the end of
        /// LoadData.
        /// </summary>
        public string LoyaltyId => Account.Instance.LoyaltyID;
        public string ConnectionsBannerUrl => MobileApp.Instance.Settings.ConnectionsBannerUrl;
        public string CustomerId => Account.Instance.CustomerID;

        LoyaltySummaryv3 _loyaltySummary;
        public LoyaltySummaryv3 LoyaltySummary
        {
            get
            {
                return _loyaltySummary;
            }

            protected set
            {
                if (Equals(_loyaltySummary, value))
                    return;

                _loyaltySummary = value;
                RaisePropertyChanged(nameof(LoyaltySummary));
            }
        }

        ObservableCollection<LoyaltyCustomerReward> _availableRewards;
        /// <summary>
        /// The featured flags read Count, but adding to or removing from the collection does not
        /// raise them. Only assigning a new collection does, and LoadData always assigns a new one.
        /// </summary>
        public ObservableCollection<LoyaltyCustomerReward> AvailableRewards
        {
            get
            {
                return _availableRewards;
            }
            
            protected set
            {
                if (Equals(_availableRewards, value))
                    return;

                _availableRewards = value;
                RaisePropertyChanged(nameof(ShowFeaturedRewards));
                RaisePropertyChanged(nameof(ShowFeaturedRewardsTitle));
                RaisePropertyChanged(nameof(ShowNoFeaturedRewardsText));
                RaisePropertyChanged(nameof(AvailableRewards));
            }
        }

        /// <summary>
        /// Created once and then cleared and refilled in place by LoadData, so bound lists keep the
        /// same instance and see the changes through collection events.
        /// </summary>
        ObservableCollection<LoyaltyCustomerRewardViewModel> _availableRewardsVM = new ObservableCollection<LoyaltyCustomerRewardViewModel>();
        public ObservableCollection<LoyaltyCustomerRewardViewModel> AvailableRewardsVM
        {
            get
            {
                return _availableRewardsVM;
            }
            
            protected set
            {
                if (Equals(_availableRewardsVM, value))
                    return;

                _availableRewardsVM = value;
                RaisePropertyChanged(nameof(AvailableRewardsVM));
            }
        }

        ObservableCollection<LoyaltyCustomerReward> _redeemedRewards;
        public ObservableCollection<LoyaltyCustomerReward> RedeemedRewards
        {
            get
            {
                return _redeemedRewards;
            }
            
            // Raises the redeemed-section flags because they depend on this collection's Count; as
            // with AvailableRewards, only replacing the collection notifies them.
            protected set
            {
                if (Equals(_redeemedRewards, value))
                    return;

                _redeemedRewards = value;
                RaisePropertyChanged(nameof(ShowYourRewardsTitle));
                RaisePropertyChanged(nameof(RedeemedRewards));
                RaisePropertyChanged(nameof(ShowYourRewards));
                RaisePropertyChanged(nameof(ShowNoYourRewardsText));
            }
        }

        /// <summary>
        /// Refilled in place by LoadData, and only when the fetched redeemed list has at least one
        /// item.
        /// </summary>
        ObservableCollection<LoyaltyCustomerRewardViewModel> _redeemedRewardsVM = new ObservableCollection<LoyaltyCustomerRewardViewModel>();
        public ObservableCollection<LoyaltyCustomerRewardViewModel> RedeemedRewardsVM
        {
            get
            {
                return _redeemedRewardsVM;
            }
            set
            {
                if (Equals(_redeemedRewardsVM, value))
                    return;

                _redeemedRewardsVM = value;
                RaisePropertyChanged(nameof(RedeemedRewardsVM));
            }
        }

        /// <summary>
        /// Null means unknown and is displayed as "--". Initialize sets it to 0 when the dashboard
        /// has no value, so "--" appears only before Initialize runs.
        /// </summary>
        int? _pointsAvailable;
        public int? PointsAvailable
        {
            get
            {
                return _pointsAvailable;
            }
            protected set
            {
                if (_pointsAvailable == value)
                    return;

                // PointsAvailableString is computed from this value, so it has to be raised here
                // too, or the displayed text would lag behind the number.
                _pointsAvailable = value;
                RaisePropertyChanged(nameof(PointsAvailable));
                RaisePropertyChanged(nameof(PointsAvailableString));
            }
        }

        public string PointsAvailableString
        {
            get {
                if (PointsAvailable == null)
                    return "--";

                // The "#0" format gives a whole number with at least one digit and no group
                // separators: 1250 becomes "1250" and 0 becomes "0".
                return PointsAvailable.Value.ToString("#0");
            }
        }

        int? _totalRedeemedRewardsCount;
        public int? TotalRedeemedRewardsCount
        {
			get
			{
                return _totalRedeemedRewardsCount;
            }
            protected set
            {
                if (_totalRedeemedRewardsCount == value)
                    return;

                _totalRedeemedRewardsCount = value;
                RaisePropertyChanged(nameof(TotalRedeemedRewardsCount));
                RaisePropertyChanged(nameof(TotalRedeemedRewardsCountString));
            }
        }

        public string TotalRedeemedRewardsCountString
        {
            get
            {
                if (TotalRedeemedRewardsCount == null)
                    return "--";

                // Same "#0" formatting as PointsAvailableString; for example, a count of 3
                // displays as "3".
                return TotalRedeemedRewardsCount.Value.ToString("#0");
            }
        }

        public bool IsSignedIn => Account.Instance.IsLoggedIn;
        public bool IsSignedOut => !IsSignedIn;

        PointsExpirationInfo _pointsExpirationInfo;
        public PointsExpirationInfo PointsExpireInfo
        {
            get
            {
                return _pointsExpirationInfo;
            }
            protected set
            {
                if (Equals(_pointsExpirationInfo, value))
                    return;

                // Every expiration property below derives from this one object, so all of them are
                // raised whenever it is replaced.
                _pointsExpirationInfo = value;
                RaisePropertyChanged(nameof(ShowExpireNotice));
                RaisePropertyChanged(nameof(PointsExpireInfo));
                RaisePropertyChanged(nameof(HasExpiringPoints));
                RaisePropertyChanged(nameof(ExpirePointsLine1));
                RaisePropertyChanged(nameof(ExpirePointsLine2));
                RaisePropertyChanged(nameof(ExpirePointsLine3));
                RaisePropertyChanged(nameof(ExpirationRulesList));
            }
        }

        /// <summary>
        /// Compares dates only, so the notice stays visible through the whole expiration day and
        /// disappears the day after. It does not look at PointsToExpire.
        /// </summary>
        public bool ShowExpireNotice => _pointsExpirationInfo != null && DateTime.Today <= _pointsExpirationInfo.ExpirationDate.Date ;

        /// <summary>
        /// Gates the three text lines; when there are no points to expire, each line returns an
        /// empty string.
        /// </summary>
        public bool HasExpiringPoints => _pointsExpirationInfo != null && _pointsExpirationInfo.PointsToExpire > 0;

        public string ExpirePointsLine1
        {
            get
            {
                if (!HasExpiringPoints)
                    return string.Empty;

                // Example: PointsToExpire of 150 gives "150 of your points", followed by "will
                // expire" and the formatted date.
                return $"{_pointsExpirationInfo.PointsToExpire} of your points";
            }
        }

        public string ExpirePointsLine2
        {
            get
            {
                if (!HasExpiringPoints)
                    return string.Empty;

                return "will expire";
            }
        }

        public string ExpirePointsLine3
        {
            get
            {
                if (!HasExpiringPoints)
                    return string.Empty;

                // The format gives the full month name, the day without a leading zero, and a
                // four-digit year. The month name follows the current culture.
                return _pointsExpirationInfo.ExpirationDate.ToString("MMMM d, yyyy");
            }
        }

        /// <summary>
        /// Null when no expiration info has been loaded, which is always the case for a guest.
        /// </summary>
        public List<string> ExpirationRulesList => _pointsExpirationInfo?.PointsExpirationRules;

        bool _expandRules;
        public bool ExpandRules
        {
            get
            {
                return _expandRules;
            }
            set
            {
                if (_expandRules == value)
                    return;

                _expandRules = value;
                RaisePropertyChanged(nameof(ExpandRules));
            }
        }
        #endregion


        /// <summary>
        /// The caller supplies and owns tryAgainCommand. The static RewardRedeemed events keep a
        /// reference to this instance until Stop unsubscribes.
        /// </summary>
        public LoyaltyMainViewModel(ILifetimeScope scope, ICommand tryAgainCommand) : base(scope)
        {
            #region Commands

            // Every command is created here once; the protected setters are never used again in
            // this class.
            CloseConnections = SetupCommand(CloseConnectionsHandler);
            AvailableRewardSelected = SetupAsyncCommand<LoyaltyCustomerRewardViewModel>(AvailableRewardSelectedHandler);
            RedeemedRewardSelected = SetupAsyncCommand<LoyaltyCustomerRewardViewModel>(RedeemedRewardSelectedHandler);
            HistorySelected = SetupCommand(HistorySelectedHandler);
            ViewAllAvailableSelected = SetupCommand(ViewAllAvailableSelectedHandler);
            ViewAllRedeemedSelected = SetupCommand(ViewAllRedeemedSelectedHandler);
            FaqSelected = SetupCommand(FaqSelectedHandler);
            SignInSelected = SetupCommand(SignInSelectedHandler);
            RegisterSelected = SetupCommand(RegisterSelectedHandler);
            RewardSelected = SetupAsyncCommand<LoyaltyCustomerRewardViewModel>(RewardSelectedHandler);

            ToggleExpirationRulePanel = SetupCommand(ToggleExpirationRulePanelHandler);
            
            TryAgainCommand = tryAgainCommand;
            Title = "Rewards";

            // Setup const/parameters or receiving messages 
            LoyaltyShippingReviewViewModel.RewardRedeemed += Reward_Redeemed;
            LoyaltySweepstakesReviewViewModel.RewardRedeemed += Reward_Redeemed;
            LoyaltyRedeemViewModel.RewardRedeemed += Reward_Redeemed;

            #endregion
        }

        public async override Task Initialize()
        {
            await base.Initialize();
            // Reset after base.Initialize so the "unable to load" wording applies until LoadData
            // finishes without error.
            IsInitialized = false;

            _dashboardVM = Scope.Resolve<AccountDashboardViewModel>();

            // The ?? 0 fallbacks show 0 instead of "--" while the network load runs.
            PointsAvailable = _dashboardVM.PointsAvailable ?? 0;
            TotalRedeemedRewardsCount = _dashboardVM.TotalRedeemedRewardsCount ?? 0;

            Analytics.MeasureScreen(AnalyticsScreenNames.LoyaltyMain);
            
            // Awaited last, so the dashboard values appear first and are then replaced by whatever
            // LoadData fetches.
            await GetData();
        }

        /// <summary>
        /// Wraps LoadData so that no exception escapes: a failure is logged and ShowTryAgain is
        /// set. This is why Initialize and the async void Reward_Redeemed handler can await it
        /// without their own try/catch.
        /// </summary>
        private async Task GetData()
        {
            // Cleared first so a retry hides the try-again prompt while loading.
            ShowTryAgain = false;

            try
            {
                if (Account.Instance.IsLoggedIn)
                {
                    await LoadData(Account.Instance.Customer.Id, MobileApp.Instance.Platform);
                }
                else
                {
                    // -1 is the guest marker that LoadData tests to take the
                    // available-rewards-only path.
                    await LoadData(-1, MobileApp.Instance.Platform);
                }
            }
            catch (Exception ex)
            {
                ShowTryAgain = true;
                MobileApp.Instance.LogException(ex);
            }
        }

        public override void Stop()
        {
            // Unsubscribing matches the three subscriptions in the constructor; skipping it would
            // keep this instance alive and reloading after the screen is gone.
            base.Stop();
            LoyaltyShippingReviewViewModel.RewardRedeemed -= Reward_Redeemed;
            LoyaltySweepstakesReviewViewModel.RewardRedeemed -= Reward_Redeemed;
            LoyaltyRedeemViewModel.RewardRedeemed -= Reward_Redeemed;
        }

        /// <summary>
        /// Sends the message before reloading, so receivers run while this screen still shows
        /// pre-redemption data; GetData then refreshes it.
        /// </summary>
        async void Reward_Redeemed(object sender, LoyaltyRedemptionResult e)
        {
            MessagingCenter.Send(new RewardRedeemedMessage(), nameof(RewardRedeemedMessage));

            await GetData();
        }

        /// <summary>
        /// Public, and it rethrows failures wrapped in a new exception, so callers other than
        /// GetData must catch. The finally block runs on both success and failure: it clears IsBusy
        /// and marks the first attempt complete, which lets the empty-state texts show with their
        /// error wording after a failure.
        /// </summary>
        public async Task LoadData(int customerId, Platform platform)
        {
            try
            {
                IsInitialized = false;
                IsBusy = true;
                ServiceCallException = null;

                // Caching is turned off so a reload after a redemption fetches current points and
                // rewards instead of a stored response.
                LoyaltyClient client = new LoyaltyClient { UseCaching = false };

                // The guest path fetches only available rewards. UserName, RedeemedRewards and
                // PointsExpireInfo keep whatever values they already had.
                if (customerId == -1)
                {
                    var availableRewardsRequest = await client.AvailableRewardsAsync(customerId, platform, AVAIL_REWARDS_RESULT_COUNT);
                    AvailableRewards = new ObservableCollection<LoyaltyCustomerReward>(availableRewardsRequest.Data.AvailableRewards);
                }
                else
                {
                    IsBusy = true;
                    var summaryRequest = await client.Summaryv3Async(customerId, platform, AVAIL_REWARDS_RESULT_COUNT, REDEEM_REWARDS_RESULT_COUNT);
                    
                    // A missing or blank first name falls back to a generic greeting name.
                    UserName = string.IsNullOrWhiteSpace(Account.Instance.Customer.FirstName) ?
                        "MovieGoer" : 
                        Account.Instance.Customer.FirstName;

                    AvailableRewards = new ObservableCollection<LoyaltyCustomerReward>(summaryRequest.Data.AvailableRewards);
                    RedeemedRewards = new ObservableCollection<LoyaltyCustomerReward>(summaryRequest.Data.RedeemedRewards);

                    // Redeemed view models are rebuilt only when the list is non-empty. The third
                    // argument is true for the first item, because IndexOf returns 0 for it.
                    if (RedeemedRewards != null && RedeemedRewards.Any())
                    {
                        RedeemedRewardsVM.Clear();
                        RedeemedRewardsVM.AddRange(RedeemedRewards.Select(reward => new LoyaltyCustomerRewardViewModel
                        (
                            Scope,
                            reward,
                            RedeemedRewards.IndexOf(reward) == 0,
                             Mode.Redeemed
                        )));
                    }

                    // Called after the summary returns, so the expiration request starts only once
                    // the summary has succeeded.
                    var expireInforequest = await client.GetPointExpirationInfo(customerId);
                    PointsExpireInfo = expireInforequest.Data;
                }

                // Shared by both paths. As with the redeemed list, the view models are replaced
                // only when at least one reward came back.
                if (AvailableRewards != null && AvailableRewards.Any())
                {
                    AvailableRewardsVM.Clear();
                    AvailableRewardsVM.AddRange(AvailableRewards.Select(reward => new LoyaltyCustomerRewardViewModel
                    (
                        Scope,
                        reward,
                        AvailableRewards.IndexOf(reward) == 0,
                        Mode.Available
                    )));
                }

                // Reached only if every request above succeeded; this is what switches the
                // empty-state texts to their normal wording.
                IsInitialized = true;
            }
            catch (Exception ex)
            {
                throw new Exception("Error loading LoyaltyData", ex);
            }
            finally
            {
                IsBusy = false;
                InitialLoadAttemptComplete = true;
                // Refreshes computed properties that have no notifications of their own, such as
                // the two empty-state texts, LoyaltyId and IsSignedIn.
                RaiseAllPropertiesChanged();
            }
        }

        #region Commands

        ICommand _closeConnections;
        public ICommand CloseConnections
        {
            get
            {
                return _closeConnections;
            }
            protected set
            {
                if (Equals(_closeConnections, value))
                    return;

                _closeConnections = value;
                RaisePropertyChanged(nameof(CloseConnections));
            }
        }

        /// <summary>
        /// Close comes from the base view model and takes no arguments here.
        /// </summary>
        void CloseConnectionsHandler()
        {
            Close();
        }


        ICommand _availableRewardSelected;
        public ICommand AvailableRewardSelected
        {
            get
            {
                return _availableRewardSelected;
            }
            protected set
            {
                if (Equals(_availableRewardSelected, value))
                    return;

                _availableRewardSelected = value;
                RaisePropertyChanged(nameof(AvailableRewardSelected));
            }
        }

        async Task AvailableRewardSelectedHandler(LoyaltyCustomerRewardViewModel vm)
        {
            // Guests can see featured rewards, but tapping one does nothing until they sign in.
            if (!IsSignedIn) return;

            await ShowCustomerReward(vm.Reward, INVOKED_FROM);
        }


        ICommand _redeemedRewardSelected;
        public ICommand RedeemedRewardSelected
        {
            get
            {
                return _redeemedRewardSelected;
            }
            protected set
            {
                if (Equals(_redeemedRewardSelected, value))
                    return;

                _redeemedRewardSelected = value;
                RaisePropertyChanged(nameof(RedeemedRewardSelected));
            }
        }

        async Task RedeemedRewardSelectedHandler(LoyaltyCustomerRewardViewModel vm)
        {
            if (!IsSignedIn) return;

            // Opens the reward without an origin label, unlike the featured-reward handler.
            await ShowCustomerReward(vm.Reward, "");
        }
        

        ICommand _historySelected;
        public ICommand HistorySelected
        {
            get
            {
                return _historySelected;
            }
            protected set
            {
                if (Equals(_historySelected, value))
                    return;

                _historySelected = value;
                RaisePropertyChanged(nameof(HistorySelected));
            }
        }

        void HistorySelectedHandler()
        {
            // Needs no sign-in check here; only navigation happens.
            Navigate<LoyaltyHistoryViewModel>();
        }

        ICommand _viewAllAvailableSelected;
        public ICommand ViewAllAvailableSelected
        {
            get
            {
                return _viewAllAvailableSelected;
            }
            protected set
            {
                if (Equals(_viewAllAvailableSelected, value))
                    return;

                _viewAllAvailableSelected = value;
                RaisePropertyChanged(nameof(ViewAllAvailableSelected));
            }
        }

        void ViewAllAvailableSelectedHandler()
        {
            if (!IsSignedIn) return;
            // Returns when the featured list is empty, so the full list never opens with nothing
            // in it.
            if (AvailableRewards.Count() < 1) return;

            var navData = new LoyaltyRewardsViewModel.Parameters
            {
                Mode = Mode.Available
            };

            Navigate<LoyaltyRewardsViewModel, LoyaltyRewardsViewModel.Parameters>(navData);
        }

        ICommand _viewAllRedeemedSelected;
        public ICommand ViewAllRedeemedSelected
        {
            get
            {
                return _viewAllRedeemedSelected;
            }
            protected set
            {
                if (Equals(_viewAllRedeemedSelected, value))
                    return;

                _viewAllRedeemedSelected = value;
                RaisePropertyChanged(nameof(ViewAllRedeemedSelected));
            }
        }

        void ViewAllRedeemedSelectedHandler()
        {
            if (!IsSignedIn) return;
            // Same guard as the available-rewards handler, applied to the redeemed list.
            if (RedeemedRewards.Count < 1) return;

            var navData = new LoyaltyRewardsViewModel.Parameters
            {
                Mode = Mode.Redeemed
            };

            Navigate<LoyaltyRewardsViewModel, LoyaltyRewardsViewModel.Parameters>(navData);
        }

        ICommand _faqSelected;
        public ICommand FaqSelected
        {
            get
            {
                return _faqSelected;
            }
            protected set
            {
                if (Equals(_faqSelected, value))
                    return;

                _faqSelected = value;
                RaisePropertyChanged(nameof(FaqSelected));
            }
        }

        void FaqSelectedHandler()
        {
            // Opens the FAQ list filtered to the Connections category.
            Navigate<FAQListViewModel, FAQListViewModel.Parameters>(new FAQListViewModel.Parameters { Category = FAQListViewModel.FaqCategory.Connections });
        }

        ICommand _rewardSelected;
        public ICommand RewardSelected
        {
            get
            {
                return _rewardSelected;
            }
            protected set
            {
                if (Equals(_rewardSelected, value))
                    return;

                _rewardSelected = value;
                RaisePropertyChanged(nameof(RewardSelected));
            }
        }

        async Task RewardSelectedHandler(LoyaltyCustomerRewardViewModel vm)
        {
            if (!IsSignedIn) return;

            // Behaves the same as RedeemedRewardSelectedHandler: guests are ignored and the reward
            // opens with an empty origin.
            await ShowCustomerReward(vm.Reward, "");
        }


        ICommand _signInSelected;
        public ICommand SignInSelected
        {
            get
            {
                return _signInSelected;
            }
            protected set
            {
                if (Equals(_signInSelected, value))
                    return;

                _signInSelected = value;
                RaisePropertyChanged(nameof(SignInSelected));
            }
        }

        void SignInSelectedHandler()
        {

            // RequestedBy tells the sign-in page which protected page asked for the sign-in.
            Navigate<SignInViewModel, SignInViewModel.Parameter>(new SignInViewModel.Parameter { RequestedBy = MustBeLoggedInPages.Loyalty });
        }

        ICommand _registerSelected;
        public ICommand RegisterSelected
        {
            get
            {
                return _registerSelected;
            }
            protected set
            {
                if (Equals(_registerSelected, value))
                    return;

                _registerSelected = value;
                RaisePropertyChanged(nameof(RegisterSelected));
            }
        }

        void RegisterSelectedHandler()
        {
            // Passes the same Loyalty marker as sign-in, so registration knows where it was
            // started from.
            Navigate<RegisterViewModel, RegisterViewModel.Parameters>(new RegisterViewModel.Parameters { RequestedBy = MustBeLoggedInPages.Loyalty });
        }

        ICommand _toggleExpirationRulePanel;
        public ICommand ToggleExpirationRulePanel
        {
            get
            {
                return _toggleExpirationRulePanel;
            }
            protected set
            {
                if (Equals(_toggleExpirationRulePanel, value))
                    return;

                _toggleExpirationRulePanel = value;
                RaisePropertyChanged(nameof(ToggleExpirationRulePanel));
            }
        }

        void ToggleExpirationRulePanelHandler()
        {
            // Flips the expiration-rules panel open or closed; ExpandRules raises its own change
            // event.
            ExpandRules = !ExpandRules;
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// Entry point that other view models call. Online, it opens this screen; offline,
        /// signed-in users get OfflineRewardsViewModel and guests get an alert, because offline
        /// access needs an earlier sign-in.
        /// </summary>
        public static async Task ShowLoyalty(TalvabexViewModel viewModel)
        {
            // Since it's the Connections page, we need to show either online or offline
            if (MobileApp.Instance.Mode == ApplicationMode.Online)
            {
                await viewModel.Navigate<LoyaltyMainViewModel>();                
            }
            else
            {
                if (Account.Instance.IsLoggedIn)
                {
                    await viewModel.Navigate<OfflineRewardsViewModel>();
                }
                else
                {
                    viewModel.ShowAlert("Offline", "You must have previously signed in to access Connections offline", "OK");
                }
            }
        }

        #endregion
    }
}
