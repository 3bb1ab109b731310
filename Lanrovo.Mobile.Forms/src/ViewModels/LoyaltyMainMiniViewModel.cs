/*
 * Backs the rewards screen: it shows the points balance, featured (available) rewards, the
 * customer's redeemed rewards, and links to history, the FAQ, sign-in and registration. Initialize
 * seeds the counts from the dashboard view model and can then call GetData, which calls LoadData.
 * LoadData fetches a summary, rebuilds the reward lists and their per-row view models, and finally
 * raises every property change so the derived Show and text properties re-evaluate. Static
 * RewardRedeemed events from three redemption view models are subscribed in the constructor and
 * removed in Stop, and each one triggers a reload.
 */
using Autofac;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Lanrovo.Framework.Enums.Loyalty;
using Lanrovo.Mobile.Common;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Lanrovo.Mobile.Forms.Constants;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Framework.Enums.Mobile;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.ViewModels;

public partial class LoyaltyMainMiniViewModel : TalvabexViewModel, ICloseOnSignOut
{
    [ObservableProperty]
    private string _userName;

    /// <summary>
    /// Set true in LoadData's finally block, even when the load fails, so the empty-state texts
    /// stay hidden until the first fetch has either succeeded or failed.
    /// </summary>
    [ObservableProperty]
    private bool _initialLoadAttemptComplete;

    [ObservableProperty]
    private LoyaltySummaryv3 _loyaltySummary;

    /// <summary>
    /// One row view model per featured reward, rebuilt in LoadData. It is only replaced when the
    /// new list is non-empty, so an empty result leaves the previous rows in place.
    /// </summary>
    [ObservableProperty]
    private ObservableCollection<LoyaltyCustomerRewardMiniViewModel> _availableRewardsVM = new();
    [ObservableProperty]
    private ObservableCollection<LoyaltyCustomerRewardMini> _availableRewards;

    [ObservableProperty]
    private ObservableCollection<LoyaltyCustomerRewardMiniViewModel> _redeemedRewardsVM = new();
    /// <summary>
    /// ShowYourRewards depends on this collection. The featured-rewards flags have no such link and
    /// are refreshed by RaiseAllPropertiesChanged at the end of LoadData.
    /// </summary>
    [NotifyPropertyChangedFor(nameof(ShowYourRewards), nameof(ShowNoYourRewardsText))]
    [ObservableProperty]
    private ObservableCollection<LoyaltyCustomerRewardMini> _redeemedRewards;

    /// <summary>
    /// A null value displays as "--", while 1250 displays as "1250".
    /// </summary>
    [NotifyPropertyChangedFor(nameof(PointsAvailableString))]
    [ObservableProperty]
    private int? _pointsAvailable;

    [NotifyPropertyChangedFor(nameof(TotalRedeemedRewardsCountString))]
    [ObservableProperty]
    private int? _totalRedeemedRewardsCount;

    [ObservableProperty]
    private bool _expandRules;

    private AccountDashboardViewModel _dashboardVM;
    /// <summary>
    /// Passed to Summaryv4Async as the number of available and redeemed rewards to return.
    /// </summary>
    private const int AVAIL_REWARDS_RESULT_COUNT = 5;
    private const int REDEEM_REWARDS_RESULT_COUNT = 5;
    /// <summary>
    /// Source label passed to ShowCustomerReward by the two reward-selection commands.
    /// </summary>
    private const string INVOKED_FROM = "Rewards Page";

    /// <summary>
    /// True once the initial load attempt has completed, because either the list or its empty text
    /// is then shown.
    /// </summary>
    public bool ShowFeaturedRewardsTitle => ShowFeaturedRewards || ShowNoFeaturedRewardsText;
    public bool ShowFeaturedRewards => InitialLoadAttemptComplete && AvailableRewards != null && AvailableRewards.Count > 0;
    public bool ShowNoFeaturedRewardsText => InitialLoadAttemptComplete && !ShowFeaturedRewards;
    public string FAQTitle => "Questions?";
    public string FAQDetails => "Get answers about points, rewards, and everything else Connections in the Lanrovo Connections FAQ.";
    public string FAQButtonTitle => "CONNECTIONS FAQ";
    /// <summary>
    /// IsInitialized is set true only when LoadData finishes without error, so a failed load shows
    /// the "unable to load" message instead of the no-rewards message.
    /// </summary>
    public string NoFeaturedRewardsText => IsInitialized ? "Currently there are no rewards available to redeem. Keep saving your points and check back soon for more rewards." : "Unable to load Featured Rewards at this time.";

    public bool ShowYourRewardsTitle => ShowYourRewards || ShowNoYourRewardsText;
    /// <summary>
    /// Unlike the featured section, the redeemed section is shown only to a signed-in user.
    /// </summary>
    public bool ShowYourRewards => InitialLoadAttemptComplete && RedeemedRewards != null && RedeemedRewards.Count > 0 && IsSignedIn;
    public bool ShowNoYourRewardsText => InitialLoadAttemptComplete && !ShowYourRewards && IsSignedIn;
    public string NoYourRewardsText => IsInitialized ? "Your redeemed rewards will be shown here while they’re active and can be used. Your past rewards that are no longer active (used coupons, expired rewards, ordered physical rewards) can be found in your Movie Rewards History." : "Unable to load Your Rewards at this time.";

    public string LoyaltyId => Account.Instance.LoyaltyID;
    public string ConnectionsBannerUrl => MobileApp.Instance.Settings.ConnectionsBannerUrl;
    public string CustomerId => Account.Instance.CustomerID;

    public string PointsAvailableString => PointsAvailable.HasValue ? PointsAvailable.Value.ToString("#0") : "--";
    public string TotalRedeemedRewardsCountString => TotalRedeemedRewardsCount.HasValue ? TotalRedeemedRewardsCount.Value.ToString("#0") : "--";
    public bool IsSignedIn => Account.Instance.IsLoggedIn;
    public bool IsSignedOut => !IsSignedIn;


    /// <summary>
    /// tryAgainCommand is stored for the retry button. The two row collections built by the field
    /// initializers are made thread safe here. The static event handlers hold this instance until
    /// Stop removes them.
    /// </summary>
    public LoyaltyMainMiniViewModel(ILifetimeScope scope,
        ICommand tryAgainCommand) : base(scope)
    {
        TryAgainCommand = tryAgainCommand;
        Title = "Rewards";

        MakeThreadSafe(RedeemedRewardsVM);
        MakeThreadSafe(AvailableRewardsVM);

        LoyaltyShippingReviewViewModel.RewardRedeemed += Reward_Redeemed;
        LoyaltySweepstakesReviewViewModel.RewardRedeemed += Reward_Redeemed;
        LoyaltyRedeemViewModel.RewardRedeemed += Reward_Redeemed;

        AutoTrackTealiumPageView = true;
    }

    /// <summary>
    /// The counts are copied from the resolved AccountDashboardViewModel, with null mapped to 0, so
    /// the labels show "0" rather than "--". Passing loadData false skips the network fetch.
    /// </summary>
    public async Task Initialize(bool loadData = true)
    {
        await base.Initialize();
        IsInitialized = false;

        //get data
        _dashboardVM = Scope.Resolve<AccountDashboardViewModel>();

        //set values - saves effort of a reload
        PointsAvailable = _dashboardVM.PointsAvailable.HasValue ? _dashboardVM.PointsAvailable.Value : 0;
        TotalRedeemedRewardsCount = _dashboardVM.TotalRedeemedRewardsCount.HasValue ? _dashboardVM.TotalRedeemedRewardsCount.Value : 0;

        if (loadData)
            await GetData();
    }

    /// <summary>
    /// Resets the retry flag, then loads the data. Any exception, including the wrapped one from
    /// LoadData, is logged and turns ShowTryAgain on instead of propagating.
    /// </summary>
    public async Task GetData()
    {
        ShowTryAgain = false;

        try
        {
            // A signed-out user is requested with customer id -1.
            if (Account.Instance.IsLoggedIn)
                await LoadData(Account.Instance.Customer.Id,MobileApp.Instance.Platform);
            else
                await LoadData(-1,MobileApp.Instance.Platform);
        }
        catch (Exception ex)
        {
            ShowTryAgain = true;

            MobileApp.Instance.LogException(ex);
        }
    }

    public override void Stop()
    {
        base.Stop();
        LoyaltyShippingReviewViewModel.RewardRedeemed -= Reward_Redeemed;
        LoyaltySweepstakesReviewViewModel.RewardRedeemed -= Reward_Redeemed;
        LoyaltyRedeemViewModel.RewardRedeemed -= Reward_Redeemed;
    }

    /// <summary>
    /// Refreshes the account summary before reloading, so the screen reflects the points spent on
    /// the redemption.
    /// </summary>
    private async void Reward_Redeemed(object sender, LoyaltyRedemptionResult e)
    {
        await Account.Instance.RefreshAccountSummary(false);
        await GetData();
    }

    /// <summary>
    /// Sets IsInitialized false and IsBusy true while the summary is fetched, then replaces both
    /// reward lists and rebuilds the row view models. The finally block clears the busy state and
    /// notifies the view whether the call succeeded or failed.
    /// </summary>
    public async Task LoadData(int customerId, Platform platform)
    {
        try
        {
            IsInitialized = false;
            IsBusy = true;
            ServiceCallException = null;

            // Caching is off so every reload, including the one after a redemption, goes to the
            // server.
            var client = new LoyaltyClient { UseCaching = false };

            IsBusy = true;

            var resultSummary = await client.Summaryv4Async(customerId, platform, AVAIL_REWARDS_RESULT_COUNT, REDEEM_REWARDS_RESULT_COUNT);

            // A first name that is null, empty or whitespace falls back to "MovieGoer".
            UserName = String.IsNullOrWhiteSpace(Account.Instance.Customer.FirstName) ? "MovieGoer" : Account.Instance.Customer.FirstName;
            AvailableRewards = new ObservableCollection<LoyaltyCustomerRewardMini>(resultSummary.Data.AvailableRewards);
            // MakeThreadSafe is applied to each new instance, because the assignment above
            // replaces the collection that was previously registered.
            MakeThreadSafe(AvailableRewards);
            RedeemedRewards = new ObservableCollection<LoyaltyCustomerRewardMini>(resultSummary.Data.RedeemedRewards);
            MakeThreadSafe(RedeemedRewards);

            if (RedeemedRewards != null && RedeemedRewards.Any())
            {
                RedeemedRewardsVM.Clear();
                // The boolean marks the first row. With three rewards only the one at index 0 gets
                // true, because IndexOf returns the first matching position.
                RedeemedRewardsVM.AddRange(RedeemedRewards.Select(reward => new LoyaltyCustomerRewardMiniViewModel(Scope, reward, RedeemedRewards.IndexOf(reward) == 0, Mode.PreviouslyRedeemed)));
            }

            if (AvailableRewards != null && AvailableRewards.Any())
            {
                AvailableRewardsVM.Clear();
                AvailableRewardsVM.AddRange(AvailableRewards.Select(reward => new LoyaltyCustomerRewardMiniViewModel(Scope, reward, AvailableRewards.IndexOf(reward) == 0, Mode.Featured)));
            }

            IsInitialized = true;
        }

        catch (Exception ex)
        {
            // Wraps the failure with context and rethrows it. GetData catches it and shows the
            // retry option.
            throw new Exception("Error loading LoyaltyData", ex);
        }
        finally
        {
            IsBusy = false;
            InitialLoadAttemptComplete = true;
            // Needed because most derived properties, such as ShowFeaturedRewards and both
            // no-rewards texts, have no notification attribute of their own.
            RaiseAllPropertiesChanged();
        }
    }

    [RelayCommand]
    void CloseConnections()
    {
        Close();
    }

    [RelayCommand]
    private async Task AvailableRewardSelected(LoyaltyCustomerRewardMiniViewModel vm)
    {
        try
        {
            // Signed-out users and rows without a reward are ignored.
            if (!IsSignedIn || vm?.Reward == null)
                return;

            // false opens the reward as available; RedeemedRewardSelected passes true for an
            // already redeemed reward.
            await ShowCustomerReward(vm.Reward, INVOKED_FROM, false);
        }
        catch (Exception ex)
        {
            MobileApp.Instance.LogException(ex);
        }
    }

    [RelayCommand]
    private async Task RedeemedRewardSelected(LoyaltyCustomerRewardMiniViewModel vm)
    {
        try
        {
            if (!IsSignedIn || vm?.Reward == null)
                return;

            await ShowCustomerReward(vm.Reward, INVOKED_FROM, true);
        }
        catch (Exception ex)
        {
            MobileApp.Instance.LogException(ex);
        }
    }

    [RelayCommand]
    void HistorySelected()
    {
        Navigate<LoyaltyHistoryViewModel>(true);
    }

    [RelayCommand]
    void ViewAllAvailableSelected()
    {
        if (!IsSignedIn)
            return;

        // Nothing is opened unless at least one featured reward is shown.
        if (AvailableRewards.Count() < 1)
            return;

        var navParams = new LoyaltyRewardsViewModel.Parameters
        {
            Mode = Mode.Featured
        };
        // The full list opens in Featured mode; ViewAllRedeemedSelected uses PreviouslyRedeemed
        // mode.
        Navigate<LoyaltyRewardsViewModel, LoyaltyRewardsViewModel.Parameters>(navParams, true);
    }

    [RelayCommand]
    void ViewAllRedeemedSelected()
    {
        if (!IsSignedIn)
            return;

        if (RedeemedRewards.Count < 1)
            return;

        var navParams = new LoyaltyRewardsViewModel.Parameters
        {
            Mode = Mode.PreviouslyRedeemed
        };
        Navigate<LoyaltyRewardsViewModel, LoyaltyRewardsViewModel.Parameters>(navParams, true);
    }

    [RelayCommand]
    void FaqSelected()
    {
        var navParams = new FAQListViewModel.Parameters
        {
            Category = FAQListViewModel.FaqCategory.Connections
        };
        Navigate<FAQListViewModel, FAQListViewModel.Parameters>(navParams, true);
    }

    [RelayCommand]
    private async Task RewardSelected(LoyaltyCustomerRewardViewModel vm)
    {
        if (!IsSignedIn)
            return;

        // This command takes the full LoyaltyCustomerRewardViewModel rather than a row view model,
        // and passes an empty source label.
        await ShowCustomerReward(vm.Reward, "", false);
    }

    [RelayCommand]
    private void SignInSelected()
    {
        var navParams = new SignInViewModel.Parameter
        {
            RequestedBy = MustBeLoggedInPages.Loyalty
        };
        // RequestedBy tells the sign-in flow which page asked for login; registration below passes
        // the same value.
        Navigate<SignInViewModel, SignInViewModel.Parameter>(navParams, true);
    }

    [RelayCommand]
    private void RegisterSelected()
    {
        var navParams = new RegisterViewModel.Parameters
        {
            RequestedBy = MustBeLoggedInPages.Loyalty
        };
        Navigate<RegisterViewModel, RegisterViewModel.Parameters>(navParams, true);
    }

    [RelayCommand]
    private void ToggleExpirationRulePanel()
    {
        ExpandRules = !ExpandRules;
    }

    /// <summary>
    /// Entry point for opening rewards. Online mode opens this screen; offline mode opens the
    /// offline rewards page only for a signed-in user and otherwise shows an alert.
    /// </summary>
    public static async Task ShowLoyalty(TalvabexViewModel viewModel)
    {
        if (MobileApp.Instance.Mode == AppMode.Online)
            await viewModel.Navigate<LoyaltyMainMiniViewModel>(true);
        else if (Account.Instance.IsLoggedIn)
            await viewModel.Navigate<OfflineRewardsViewModel>(true);
        else
            viewModel.ShowAlert("Offline", "You must have previously signed in to access Connections offline", "OK");
    }
}
