/*
 * Lists CineMode rewards in one of two modes. If Prepare receives a serialized CineModeRewards
 * result, it fills Rewards from it, copies the loyalty points, result type and message, and sets
 * ShowingCineModeRewards, which makes Initialize skip fetching. Otherwise Initialize calls
 * LoadRewards to fetch, sort and show the stored rewards. In both modes Initialize then marks the
 * shown rewards as viewed. Tapping a reward either opens its third-party link in the external
 * browser or navigates to CineModeRewardDetailViewModel with the reward as JSON, and the
 * rewards-tab command switches the main tab and closes this page.
 */
using Autofac;
using Newtonsoft.Json;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Essentials;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Lanrovo.Framework.Enums.Loyalty;
using System.Linq;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Framework.Enums.Coupon;
using Lanrovo.Web.Umbraco.Mobile.ApiModels.Extensions;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class CineModeRewardsViewModel : TalvabexViewModel<CineModeRewardsViewModel.Parameters>, ICloseOnSignOut
    {
        /// <summary>
        /// Starts as true so the offline message stays hidden until LoadRewards reports that online
        /// rewards were not included.
        /// </summary>
        private bool _includesOnlineRewards = true;

        public CineModeRewardsViewModel(ILifetimeScope scope) : base(scope)
        {
            Title = "CineMode Rewards";
            ShowingCineModeRewards = false;
            Rewards = new ObservableCollection<CineModeReward>();
            ShowRewardsTab = SetupAsyncCommand(ShowRewardsTabHandler);
            ShowReward = SetupAsyncCommand<CineModeReward>(ShowRewardHandler);
        }

        private bool _showingCineModeRewards;
        public bool ShowingCineModeRewards
        {
            get {return _showingCineModeRewards; }
            protected set
            {
                if (_showingCineModeRewards == value)
                {
                    return;
                }

                _showingCineModeRewards = value;
                // ShowConnectionsLayout is computed from this flag, so it is notified as well.
                RaisePropertyChanged(nameof(ShowConnectionsLayout));
                RaisePropertyChanged(nameof(ShowingCineModeRewards));
            }
        }

        public bool IncludesOnlineRewards
        {
            get { return _includesOnlineRewards; }
            protected set
            {
                if (_includesOnlineRewards == value)
                {
                    return;
                }

                _includesOnlineRewards = value;
                RaisePropertyChanged(nameof(IncludesOnlineRewards));
                RaisePropertyChanged(nameof(ShowOfflineMessage));
            }
        }

        public bool ShowOfflineMessage
        {
            // This is true only when the last successful fetch reported that online rewards were
            // not included.
            get { return !IncludesOnlineRewards; }
        }

        public string OfflineMessage
        {
            get { return "Only rewards earned with this device can be displayed, due to internet connectivity issues."; }
        }

        public bool ShowConnectionsLayout
        {
            get
            {
                // Points from CineMode are shown only for a result passed in through Prepare, and
                // only to a customer who is signed in and has opted into the loyalty program. A
                // null Customer hides them.
                if (ShowingCineModeRewards && Account.Instance.Customer != null && Account.Instance.Customer.OptedIntoLoyaltyProgram)
                {
                    return true;
                }
                return false;
            }
        }

        public bool ShowNoRewardsLayout
        {
            get
            {
                // Example: with no rewards, 0 points and IsInitialized true, this gives true. One
                // reward or any nonzero points gives false, and so does any state before
                // IsInitialized is set.
                return Rewards.Count == 0 && ConnectionsPointsEarned == 0 && IsInitialized;
            }
        }

        int _connectionsPointsEarned;
        public int ConnectionsPointsEarned
        {
            get
            {
                return _connectionsPointsEarned;
            }
            set
            {
                if (_connectionsPointsEarned == value)
                {
                    return;
                }

                _connectionsPointsEarned = value;
                RaisePropertyChanged(nameof(ShowNoRewardsLayout));
                RaisePropertyChanged(nameof(ConnectionsPointsEarned));
                RaisePropertyChanged(nameof(ShowConnectionsLayout));
            }
        }

        AddLoyaltyPointsResultType _connectionsResultType;
        public AddLoyaltyPointsResultType ConnectionsResultType
        {
            get
            {
                return _connectionsResultType;
            }
            set
            {
                if (_connectionsResultType == value)
                {
                    return;
                }

                _connectionsResultType = value;
                RaisePropertyChanged(nameof(ConnectionsResultType));
            }
        }

        public LoyaltyResultMessage _connectionsResultMessage;
        public LoyaltyResultMessage ConnectionsResultMessage
        {
            get
            {
                return _connectionsResultMessage;
            }
            set
            {
                if (Equals(_connectionsResultMessage, value))
                {
                    return;
                }

                _connectionsResultMessage = value;
                RaisePropertyChanged(nameof(PointsMsgAndCaption));
                RaisePropertyChanged(nameof(ConnectionsResultMessage));
            }
        }
        public string PointsMsgAndCaption
        {
            get
            {
                // This reads the backing field directly. When Caption is null or empty only
                // Message is returned; otherwise Message and Caption are joined with a newline, so
                // they show as two lines.
                return string.IsNullOrEmpty(_connectionsResultMessage.Caption) ?
                    _connectionsResultMessage.Message :
                    _connectionsResultMessage.Message + "\n" + _connectionsResultMessage.Caption;
            }
        }

        ObservableCollection<CineModeReward> _rewards;
        public ObservableCollection<CineModeReward> Rewards
        {
            get
            {
                return _rewards;
            }
            set
            {
                if (Equals(_rewards, value))
                {
                    return;
                }

                _rewards = value;
                RaisePropertyChanged(nameof(ShowNoRewardsLayout));
                RaisePropertyChanged(nameof(Rewards));
                RaisePropertyChanged(nameof(ShowEmptyList));
            }
        }
        public bool ShowEmptyList
        {
            get
            {
                // A null collection is treated the same as an empty one.
                return Rewards == null || Rewards.Count <= 0;
            }
        }

        public override void Prepare(Parameters parameter)
        {
            // A null parameter or an empty JSON string leaves the page in fetch mode, so
            // Initialize will call LoadRewards.
            if (parameter != null && !string.IsNullOrEmpty(parameter.CineModeRewards))
            {
                var rewards = JsonConvert.DeserializeObject<CineModeRewards>(parameter.CineModeRewards);
                ConnectionsPointsEarned = rewards.LoyaltyPointsEarned;
                ConnectionsResultType = rewards.Result;
                ConnectionsResultMessage = rewards.LoyaltyResultMessage;
                // The existing collection is cleared and refilled rather than replaced, so views
                // bound to it keep the same instance. These rewards stay in the order they arrive,
                // unlike LoadRewards, which sorts them.
                Rewards.Clear();

                foreach (var reward in rewards.Rewards)
                {
                    Rewards.Add(reward);
                }

                ShowingCineModeRewards = true;

                // Adding items raises only collection change events, so derived properties such as
                // ShowEmptyList and ShowNoRewardsLayout need this blanket notice.
                RaiseAllPropertiesChanged();
            }
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            Analytics.MeasureScreen(AnalyticsScreenNames.CineModeRewards);
            // This is skipped when Prepare already supplied rewards, so a fetch does not overwrite
            // the passed-in result.
            if (!ShowingCineModeRewards)
            {
                await LoadRewards();
            }

            // This runs in both modes on whatever Rewards holds at this point, including the
            // previous contents if the load failed.
            await CineMode.Instance.MarkRewardsViewed(Rewards);
        }

        public async Task LoadRewards()
        {
            try
            {
                ShowProgress();
                IsBusy = true;
                // The earlier error is cleared before the call, so it does not linger once a retry
                // starts.
                ServiceCallException = null;
                var response = await CineMode.Instance.GetRewards();

                // SortForDisplay sets the display order. The collection is changed only after the
                // fetch returns, so a failed call leaves the previous rewards in place.
                var sortedRewardList = response.Rewards.SortForDisplay();
                Rewards.Clear();

                foreach (var reward in sortedRewardList)
                {
                    Rewards.Add(reward);
                }

                IncludesOnlineRewards = response.IncludesOnlineRewards;

                // IsInitialized is set only on success, so ShowNoRewardsLayout stays false after a
                // failed first load.
                IsInitialized = true;

                RaiseAllPropertiesChanged();
            }
            catch (Exception ex)
            {
                // Errors go to the base handler with a context label instead of propagating, so
                // Initialize still goes on to mark rewards as viewed.
                HandleException(ex, "Loading Rewards");
            }
            finally
            {
                // This runs on both success and failure, so the progress indicator and the busy
                // flag never stay on.
                DismissProgress();
                IsBusy = false;
            }
        }

        ICommand _showRewardsTab;
        public ICommand ShowRewardsTab
        {
            get
            {
                return _showRewardsTab;
            }
            protected set
            {
                if (Equals(_showRewardsTab, value))
                {
                    return;
                }

                _showRewardsTab = value;
                RaisePropertyChanged(nameof(ShowRewardsTab));
            }
        }

        private async Task ShowRewardsTabHandler()
        {
            // The target tab is set first, and only then is this page closed.
            SetActiveTab(Views.MainPageTab.Rewards);
            await Close();
        }


        ICommand _showReward;
        public ICommand ShowReward
        {
            get
            {
                return _showReward;
            }
            protected set
            {
                if (Equals(_showReward, value))
                {
                    return;
                }

                _showReward = value;
                RaisePropertyChanged(nameof(ShowReward));
            }
        }

        private async Task ShowRewardHandler(CineModeReward reward)
        {
            // Taps on expired rewards do nothing.
            if (reward.IsExpired)
            {
                return;
            }

            // Only the two URL campaign types with a non-blank link leave the app. A URL-type
            // reward with a blank link falls through to the detail page.
            if ((reward.Type == CampaignType.UrlLink || reward.Type == CampaignType.UrlAll)
                && !string.IsNullOrWhiteSpace(reward.ThirdPartyLinkUrl))
            {
                await Browser.OpenAsync(reward.ThirdPartyLinkUrl, BrowserLaunchMode.External);
            }
            else
            {
                // The reward travels as JSON, which CineModeRewardDetailViewModel.Prepare
                // deserializes. IsPushNotification is left at false.
                await Navigate<CineModeRewardDetailViewModel, CineModeRewardDetailViewModel.Parameters>(
                    new CineModeRewardDetailViewModel.Parameters
                    {
                        Reward = JsonConvert.SerializeObject(reward)
                    });
            }
        }

        public class Parameters
        {
            public string CineModeRewards { get; set; }
        }
    }
}
