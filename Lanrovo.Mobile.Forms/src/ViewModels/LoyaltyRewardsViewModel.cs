/*
 * Shows a tabbed list of loyalty rewards, either rewards available to redeem (Mode.Loyalty) or
 * rewards already redeemed, with one tab per reward category. Prepare must run first, because it
 * sets SelectedMode, which picks the title, the API call and the empty text. Initialize loads data
 * and attaches to the static RewardRedeemed events, which reload the list after a redemption; Stop
 * detaches them. LoadData is the single path that fetches rewards and rebuilds the category tabs,
 * and pull-to-refresh, redemption events and Initialize all go through it.
 */
namespace Lanrovo.Mobile.Forms.ViewModels
{
    using Lanrovo.Framework.Enums;
    using Lanrovo.Framework.Enums.Loyalty;
    using Lanrovo.Framework.Enums.Mobile;
    using Lanrovo.Mobile.Forms.Services;
    using Lanrovo.Web.Umbraco.Mobile.ApiClients;
    using Lanrovo.Web.Umbraco.Mobile.ApiModels;
    using System;
    using System.Threading.Tasks;
    using System.Collections.Generic;
    using System.Windows.Input;
    using System.Collections.ObjectModel;
    using System.Linq;
    using CommunityToolkit.Mvvm.ComponentModel;
    using CommunityToolkit.Mvvm.Input;
    using Xamarin.Essentials;
    using Lanrovo.Mobile.Forms.Utilities;

    public class LoyaltyRewardsViewModel : TalvabexTabbedViewModel<LoyaltyRewardsViewModel.Parameters>, ICloseOnSignOut
    {
        public class Parameters
        {
            public Mode Mode { get; set; }
        }

        private const string INVOKED_FROM = "Rewards Page";

        public Mode SelectedMode { get; set; }

        private string _userName;
        private ObservableCollection<LoyaltyCustomerRewardMini> _rewards;
        private ObservableCollection<LoyaltyCategory> _categories;
        private List<string> _categoryNames;
        private ObservableCollection<LoyaltyCategoryRewardsViewModel> _categorizedRewards;

        /// <summary>
        /// Computed on each read; nothing in this class raises a change notification when the
        /// sign-in state changes.
        /// </summary>
        public bool ShowTabs => Account.Instance.IsLoggedIn;

        public bool ShowSignedOutText => !Account.Instance.IsLoggedIn;

        public string SignedOutHeader => "Sign in to view your rewards.";

        public string SignedOutDescription => "Your redeemed rewards will be shown here while they’re active and can be used. Sign in or register to start earning points and redeeming rewards through Connections.";

        public string UserName
        {
            get => _userName;
            set
            {
                _userName = value;
                RaisePropertyChanged(nameof(UserName));
            }
        }

        public string LoyaltyID => Account.Instance.LoyaltyID;

        public string CustomerId => Account.Instance.IsLoggedIn ? Account.Instance.Customer.Id.ToString() : string.Empty;

        /// <summary>
        /// Stays false until the first successful load sets IsInitialized, so the empty-state text
        /// does not show while data is still loading.
        /// </summary>
        public bool ShowNoRewardsText => IsInitialized && (Rewards == null || Rewards.Count == 0);

        public string NoRewardsText
        {
            get
            {
                // Any mode other than Loyalty gets the redeemed-rewards wording.
                if (SelectedMode == Mode.Loyalty)
                    return "Currently there are no rewards available to redeem. Keep saving your points and check back soon for more rewards.";

                return "Your redeemed rewards will be shown here while they're active and can be used. Your past rewards that are no longer active (used coupons, expired rewards, ordered physical rewards) can be found in your Connections History.";
            }
        }

        public ObservableCollection<LoyaltyCustomerRewardMini> Rewards
        {
            get => _rewards;
            protected set
            {
                _rewards = value;
                RaisePropertyChanged(nameof(Rewards));
                // ShowNoRewardsText is derived from Rewards, so it is re-announced whenever the
                // collection is replaced.
                RaisePropertyChanged(nameof(ShowNoRewardsText));
            }
        }

        public ObservableCollection<LoyaltyCategory> Categories
        {
            get => _categories;
            protected set
            {
                _categories = value;
                RaisePropertyChanged(nameof(Categories));

            }
        }

        public List<string> CategoryNames
        {
            get => _categoryNames;
            protected set
            {
                _categoryNames = value;
                RaisePropertyChanged(nameof(CategoryNames));

            }
        }

        public ObservableCollection<LoyaltyCategoryRewardsViewModel> CategorizedRewards
        {
            get => _categorizedRewards;
            protected set
            {
                _categorizedRewards = value;

                RaisePropertyChanged(nameof(CategorizedRewards));
            }
        }

        public LoyaltyRewardsViewModel(Autofac.ILifetimeScope scope) : base(scope)
        {
            // Init Commands
            RewardSelected = SetupAsyncCommand<LoyaltyCustomerRewardMiniViewModel>(RewardSelectedHandler, isUserInitiated: true);
            // Runs with isUserInitiated false because it is started by the pull gesture rather
            // than a tap.
            PullRefreshCommand = SetupAsyncCommand(PullRefreshHandler, isUserInitiated: false);
            AutoTrackTealiumPageView = true;
        }

        public override void Prepare(Parameters parameter)
        {
            // With a null parameter, SelectedMode keeps its current value, which is the enum's
            // default unless it was set earlier.
            if (parameter != null)
            {
                SelectedMode = parameter.Mode;
            }

            Title = SelectedMode == Mode.Loyalty ? "Available Rewards" : "Your Rewards";
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            Analytics.MeasureScreen(AnalyticsScreenNames.LoyaltyAllAvailableRewards);

            if (Account.Instance.IsLoggedIn)
            {
                await LoadData(Account.Instance.Customer.Id, MobileApp.Instance.Platform);
            }
            else if (SelectedMode == Mode.Loyalty)
            {
                // A signed-out user can still browse available rewards; -1 is sent as the customer
                // id in that case.
                await LoadData(-1, MobileApp.Instance.Platform);
            }
            else
            {
                // Signed out in redeemed mode: there is nothing to fetch, so the collections are
                // set to empty ones instead. This branch does not set IsInitialized.
                Rewards = new ObservableCollection<LoyaltyCustomerRewardMini>();
                MakeThreadSafe(Rewards);
                Categories = new ObservableCollection<LoyaltyCategory>();
                MakeThreadSafe(Categories);
            }

            //subscribe to redemption successful events
            LoyaltyShippingReviewViewModel.RewardRedeemed += Reward_Redeemed;
            // These are static events, so the handlers stay attached until Stop removes them;
            // calling Initialize twice without Stop attaches the handler twice and reloads twice
            // per redemption.
            LoyaltySweepstakesReviewViewModel.RewardRedeemed += Reward_Redeemed;
            LoyaltyRedeemViewModel.RewardRedeemed += Reward_Redeemed;
        }

        public override void Stop()
        {
            base.Stop();
            //unsubscribe from redemption successful events
            LoyaltyShippingReviewViewModel.RewardRedeemed -= Reward_Redeemed;
            LoyaltySweepstakesReviewViewModel.RewardRedeemed -= Reward_Redeemed;
            LoyaltyRedeemViewModel.RewardRedeemed -= Reward_Redeemed;
        }

        /// <summary>
        /// Reloads the rewards after a reward has been redeemed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void Reward_Redeemed(object sender, LoyaltyRedemptionResult e)
        {
            try
            {
                // Unlike Initialize, GetData loads with -1 in both modes when signed out.
                await GetData();
            }
            catch (Exception ex)
            {
                // This is an async void handler, so any exception must be caught here; nothing
                // awaits it.
                HandleException(ex, "Error Redeeming Rewards");
            }
        }

        public ICommand PullRefreshCommand { get; protected set; }

        public async Task PullRefreshHandler()
        {
            try
            {
                // Uses the same three branches as Initialize, but passes false so that no progress
                // overlay is shown on top of the pull-to-refresh spinner.
                if (Account.Instance.IsLoggedIn)
                    await LoadData(Account.Instance.Customer.Id, MobileApp.Instance.Platform, false);
                else if (SelectedMode == Mode.Loyalty)
                    await LoadData(-1, MobileApp.Instance.Platform, false);
                else
                {
                    Rewards = new ObservableCollection<LoyaltyCustomerRewardMini>();
                    MakeThreadSafe(Rewards);
                    Categories = new ObservableCollection<LoyaltyCategory>();
                    MakeThreadSafe(Categories);
                }
            }
            finally
            {
                // Runs in finally so the spinner is reset even when loading throws; it is posted
                // to the main thread because the property is bound to the UI.
                MainThread.BeginInvokeOnMainThread(new Action(() => IsPullRefreshing = false));
            }
        }

        private async Task GetData()
        {
            if (Account.Instance.IsLoggedIn)
            {
                // Refreshes the account summary before the rewards are reloaded after a
                // redemption.
                await Account.Instance.RefreshAccountSummary(false);
                await LoadData(Account.Instance.Customer.Id, MobileApp.Instance.Platform);
            }
            else
            {
                await LoadData(-1, MobileApp.Instance.Platform);
            }
        }


        public async Task LoadData(int customerId, Platform platform, bool showActivityIndicator = true)
        {
            try
            {
                IsBusy = true;

                if (showActivityIndicator)
                {
                    ShowProgress();
                }

                // Clears any earlier error before the new request, so a stale failure is not shown
                // once the load succeeds.
                ServiceCallException = null;

                // Caching is turned off so a reload after a redemption returns current data.
                var client = new LoyaltyClient
                {
                    UseCaching = false
                };

                if (SelectedMode == Mode.Loyalty)
                {
                    var getRewardsResponse = await client.AvailableRewardsMinified(customerId, platform, int.MaxValue);
                    // A null Data or null lists in the response throws here; the exception goes to
                    // the catch below, and the previous tabs are left in place.
                    Rewards = new ObservableCollection<LoyaltyCustomerRewardMini>(getRewardsResponse.Data.RewardMinis);
                    Categories = new ObservableCollection<LoyaltyCategory>(getRewardsResponse.Data.Categories);
                }
                else
                {
                    var getRewardsResponse = await client.RedeemedRewardsMinified(customerId, platform, int.MaxValue);
                    Rewards = new ObservableCollection<LoyaltyCustomerRewardMini>(getRewardsResponse.Data.RewardMinis);
                    Categories = new ObservableCollection<LoyaltyCategory>(getRewardsResponse.Data.Categories);
                }

                //make thread-safe for page pulling
                if (Rewards != null) MakeThreadSafe(Rewards);
                if (Categories != null) MakeThreadSafe(Categories);

                // Falls back to "MovieGoer" when there is no customer or the first name is blank.
                UserName = string.IsNullOrWhiteSpace(Account.Instance.Customer?.FirstName) ? "MovieGoer" : Account.Instance.Customer.FirstName;

                // Built before "ALL" is inserted into Categories, so the name list has one leading
                // "All". For example, categories [Food, Merch] give ["All", "Food", "Merch"].
                var categoryNames = Categories.Select(c => c.Name).ToList();
                categoryNames.Insert(0, "All");
                CategoryNames = categoryNames;

                // Adds a synthetic first category at index 0, so the first tab is the catch-all
                // one.
                Categories.Insert(0, new LoyaltyCategory { Name = "ALL", DisplayOrder = 1 });
                CategorizedRewards = new ObservableCollection<LoyaltyCategoryRewardsViewModel>();
                MakeThreadSafe(CategorizedRewards);

                // Clears the old tabs first; otherwise each reload would add a second set of
                // category tabs.
                StopAndClearTabViewModels();
                foreach (LoyaltyCategory category in Categories)
                {
                    var categoryVm = new LoyaltyCategoryRewardsViewModel(Scope);
                    // Each category view model receives the full Rewards collection and the shared
                    // RewardSelected command.
                    categoryVm.Initialize(category, Rewards, RewardSelected, SelectedMode);
                    CategorizedRewards.Add(categoryVm);
                    TabViewModels.Add(categoryVm);
                }

                IsInitialized = true;
                // IsInitialized has just changed, so the derived empty-state flag is raised again;
                // Categories is also re-announced after the insert.
                RaisePropertyChanged(nameof(ShowNoRewardsText));
                RaisePropertyChanged(nameof(Categories));
            }
            catch (Exception ex)
            {
                HandleException(ex, "Error Loading Rewards");
            }
            finally
            {
                IsBusy = false;

                // Dismisses the progress overlay only if this call showed it, which keeps
                // ShowProgress and DismissProgress paired.
                if (showActivityIndicator)
                {
                    DismissProgress();
                }
            }
        }

        public ICommand RewardSelected { get; protected set; }

        private async Task RewardSelectedHandler(LoyaltyCustomerRewardMiniViewModel vm)
        {
            try
            {
                // A null item is ignored. The last argument tells the details page whether the
                // reward is one of the user's redeemed rewards.
                if (vm != null)
                    await ShowCustomerReward(vm.Reward, INVOKED_FROM, SelectedMode == Mode.MyRewards);
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
        }
    }
}
