/*
 * Backs a loyalty progress bar that shows the points passed in by the caller and a short list of
 * rewards fetched for the signed-in customer. LoadData clears the list, sets the points, asks the
 * loyalty client for the minified rewards and marks the view model initialized whether or not the
 * call succeeded. Selecting a reward opens a popup when none is open and records the selection
 * with both analytics services. View All switches to the rewards tab, but only for signed-in
 * users.
 */
using System;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using System.Threading.Tasks;
using System.Windows.Input;
using Lanrovo.Mobile.Forms.Services;
using Xamarin.Forms;
using Autofac;
using Lanrovo.Mobile.Forms.Views;
using Rg.Plugins.Popup;
using Rg.Plugins.Popup.Services;
using System.Collections.Generic;
using System.Linq;
using Lanrovo.Framework;
using Lanrovo.Mobile.Forms.Services.Teal;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class RewardProgressBarViewModel : TalvabexViewModel   
    {
        List<LoyaltyCustomerRewardMini> _progressRewards;
        /// <summary>
        /// The setter also raises ShowProgressRewards, which is computed from this list; changing
        /// the list in place raises neither notification.
        /// </summary>
        public List<LoyaltyCustomerRewardMini> ProgressRewards {
            get => _progressRewards;
            protected set
            {
                _progressRewards = value;
                RaisePropertyChanged(nameof(ProgressRewards));
                RaisePropertyChanged(nameof(ShowProgressRewards));
            }
        }

        public bool ShowProgressRewards => ProgressRewards?.Count > 0;

        /// <summary>
        /// The #0 format always prints at least one digit and no group separators, e.g. 0 gives
        /// "Your Points: 0" and 1250 gives "Your Points: 1250".
        /// </summary>
        public string YourPoints => $"Your Points: {_pointsAvailable:#0}";

        int _pointsAvailable;
        public int PointsAvailable
        {
            get => _pointsAvailable;
            protected set
            {
                _pointsAvailable = value;
                RaisePropertyChanged(nameof(PointsAvailable));
                RaisePropertyChanged(nameof(YourPoints));
            }
        }


        bool _readyToAnimate;
        public bool ReadyToAnimate
        {
            get => _readyToAnimate;
            set
            {
                _readyToAnimate = value;
                RaisePropertyChanged(nameof(ReadyToAnimate));
            }
        }

        /// <summary>
        /// Read straight from the account each time, with no change notification of its own.
        /// </summary>
        public bool IsSignedIn => Account.Instance.IsLoggedIn;

        bool _showCTA;
        public bool ShowCTA
        {
            get => _showCTA;
            set
            {
                _showCTA = value;
                RaisePropertyChanged(nameof(ShowCTA));
            }
        }

        public RewardProgressBarViewModel(ILifetimeScope scope) : base(scope)
        {
            _progressRewards = new List<LoyaltyCustomerRewardMini>();
            RewardSelected = SetupAsyncCommand<LoyaltyCustomerRewardMini>(RewardSelectedHandler, true);
            ViewAllRewards = SetupCommand(ViewAllRewardsHandler);
        }

        public ICommand RewardSelected { get; }

        const string INVOKED_FROM = "Reward Progress Bar";
        /// <summary>
        /// The popup is pushed only when the popup stack is empty, so a tap while another popup is
        /// open shows nothing new, yet both analytics events are still recorded. The category
        /// parameter joins category names with commas, e.g. "A,B", and the date comes from the
        /// local clock in MM/dd/yyyy form.
        /// </summary>
        async Task RewardSelectedHandler(LoyaltyCustomerRewardMini reward)
        {
            
            var rewardPopUp = new RewardPopupPage(new RewardPopupViewModel(Scope, reward), INVOKED_FROM);
            if (PopupNavigation.Instance.PopupStack.Count == 0)
            {
                await PopupNavigation.Instance.PushAsync(rewardPopUp, true);
            }

            var rewardId = reward.Id.ToString();

            Dictionary<string, string> analyticsParams = new Dictionary<string, string>()
            {
                { AnalyticsRewardParams.RewardId, rewardId },
                { AnalyticsRewardParams.RewardName, reward.Name},
                { AnalyticsRewardParams.InvokedFrom, INVOKED_FROM},
                { AnalyticsRewardParams.RewardCategory, string.Join(",", reward.Categories.Select(c => c.Name))},
                { AnalyticsRewardParams.Date, DateTime.Now.ToString("MM/dd/yyyy")},
            };

            Analytics.MeasureEvent(AnalyticsEventIds.RewardProgressBarRewardSelected, analyticsParams);

            //Teal analytics
            var data = new Dictionary<string, object>();
            data.SafeAdd("reward_id", rewardId);
            data.SafeAdd("reward_interaction", "rewardselected");
            data.SafeAdd("reward_name", reward?.Name);

            TealiumService.TrackEvent("reward_progress_bar_interaction", data);
        }

        public ICommand ViewAllRewards { get; }

        void ViewAllRewardsHandler()
        {
            // Signed-out users get no tab change and no analytics event.
            if (!IsSignedIn) return;

            SetActiveTab(MainPageTab.Rewards);
            Analytics.MeasureEvent(AnalyticsEventIds.RewardProgressBarViewAll);
        }

        public async Task LoadData(int loyaltyPoints, bool useCache = true)
        {
            // Empties the current list in place, which raises no notification until
            // ProgressRewards is reassigned below.
            ProgressRewards.Clear();
            IsInitialized = false;
            try
            {
                // Set before the fetch, so the points show even when the reward call fails.
                PointsAvailable = loyaltyPoints;

                var rewardsResponse = await new LoyaltyClient { UseCaching = useCache }.ProgressbarMinifiedRewards(Account.Instance.Customer.Id, MobileApp.Instance.Platform);
                // A null response leaves the cleared list. A response whose Data is null gives an
                // empty list, so ShowProgressRewards is false.
                if (rewardsResponse != null)
                {
                    ProgressRewards = rewardsResponse.Data ?? new List<LoyaltyCustomerRewardMini>();
                }
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
            finally
            {
               // Runs on success and failure alike, so IsInitialized ends true even after a logged
               // exception.
               IsInitialized = true;
            }
        }

        /// <summary>
        /// Adds no behavior of its own to the base Stop.
        /// </summary>
        public override void Stop()
        {
            base.Stop();
        }
    }
}
