/*
 * Drives a featured rewards carousel. LoadData fetches rewards for the signed-in customer, or for
 * customer -1 when none is known, wraps each in a LoyaltyCustomerRewardMiniViewModel and swaps the
 * collection on the main thread. Three flags decide whether the section, its title and its items
 * are visible. When a request fails, the view model shows a try-again state if a command was
 * supplied and otherwise rethrows. Tapping a reward opens it only for signed-in users, and the
 * first carousel scroll is tracked once per instance.
 */
using Autofac;
using Lanrovo.Framework.Enums.Loyalty;
using Lanrovo.Mobile.Common;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.Utilities;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using CommunityToolkit.Mvvm.Input;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public partial class FeaturedRewardsScrollerViewModel : TalvabexViewModel
    {
        /// <summary>
        /// Set to false after the first scroll and never reset, so CarouselViewScrolled reports at
        /// most one event per instance.
        /// </summary>
        private bool isFirstScroll = true;

        private bool _showFeaturedRewardsTitle;
        private bool _showFeaturedRewardsItems;
        private bool _showFeaturedRewards;

        ObservableRangeCollection<LoyaltyCustomerRewardMiniViewModel> _featuredRewards = new ObservableRangeCollection<LoyaltyCustomerRewardMiniViewModel>();

        public ObservableRangeCollection<LoyaltyCustomerRewardMiniViewModel> FeaturedRewards
        {
            get
            {
                return _featuredRewards;
            }
            set
            {
                SetProperty(ref _featuredRewards, value);
            }
        }

        public ICommand NavigateToReward { get; }
        public bool ShowFeaturedRewardsTitle
        {
            get
            {
                return _showFeaturedRewardsTitle;
            }
            private set
            {
                SetProperty(ref _showFeaturedRewardsTitle, value);
            }
        }
        public bool ShowFeaturedRewardsItems
        {
            get
            {
                return _showFeaturedRewardsItems;
            }
            set
            {
                SetProperty(ref _showFeaturedRewardsItems, value);
            }
        }
        public bool ShowFeaturedRewards
        {
            get
            {
                return _showFeaturedRewards;
            }
            private set
            {
                SetProperty(ref _showFeaturedRewards, value);
            }
        }

        /// <summary>
        /// tryAgainCommand may be null, in which case LoadData rethrows request failures instead of
        /// showing the try-again state. IsBusy starts as true so the carousel appears as loading
        /// before the first LoadData call.
        /// </summary>
        public FeaturedRewardsScrollerViewModel(ILifetimeScope scope, ICommand tryAgainCommand) : base(scope)
        {
            FeaturedRewards = new ObservableRangeCollection<LoyaltyCustomerRewardMiniViewModel>();
            MakeThreadSafe(FeaturedRewards);
            NavigateToReward = SetupAsyncCommand<LoyaltyCustomerRewardMiniViewModel>(NavigateToRewardPageHandler, true, false, CommandCoordinatorScope.ViewModel);

            IsBusy = true;
            TryAgainHeaderText = $"Unable to download featured rewards";
            TryAgainHelpText = $"Make sure you have a valid connection. Pull to refresh or tap Try Again";
            TryAgainCommand = tryAgainCommand;
        }

        public async Task LoadData()
        {
            int customerId = -1;

            if (Account.Instance.Customer != null)
            {
                // An Id of zero or below is treated as no customer, so Id 0 gives -1 and Id 42
                // stays 42. A null customer also keeps -1.
                customerId = Account.Instance.Customer.Id <= 0 ? -1 : Account.Instance.Customer.Id;
            }

            // These flags are reset before every request. The section stays visible, but its title
            // and items are hidden and any earlier try-again state is cleared while loading.
            ShowFeaturedRewardsTitle = false;
            ShowFeaturedRewardsItems = false;
            ShowFeaturedRewards = true;
            ShowTryAgain = false;
            IsBusy = true;
            try
            {
                LoyaltyClient loyaltyClient = new LoyaltyClient();
                var results = await loyaltyClient.FeaturedRewardsMiniAsync(customerId, MobileApp.Instance.Platform, 5);
                if (results.Data.Count > 0)
                {
                    List<LoyaltyCustomerRewardMiniViewModel> rewards = results.Data.Select((x, index) => new LoyaltyCustomerRewardMiniViewModel(Scope, x, true, Mode.None) { EventIndexNumber = index + 1 }).ToList(); //index starts at 0 but must start at 1 so adding 1
                    // The collection is replaced with a new instance rather than updated in place.
                    // MakeThreadSafe runs again because the constructor's call covered only the
                    // earlier instance.
                    await MainThread.InvokeOnMainThreadAsync(() =>
                    {
                        FeaturedRewards = null;
                        FeaturedRewards = new ObservableRangeCollection<LoyaltyCustomerRewardMiniViewModel>(rewards);
                        MakeThreadSafe(FeaturedRewards);
                        ShowFeaturedRewardsTitle = true;
                        ShowFeaturedRewardsItems = true;
                    });
                }
                else
                {
                    // An empty result hides the whole section, title included, instead of showing
                    // an empty carousel.
                    ShowFeaturedRewards = false;
                    ShowFeaturedRewardsItems = false;
                    ShowFeaturedRewardsTitle = false;
                }
            }
            catch (Exception ex)
            {
                // With a try-again command, the error is logged and swallowed: the title stays
                // visible, the items are hidden and emptied, and the try-again panel appears.
                // Without a command, the exception reaches the caller after finally has cleared
                // IsBusy.
                if (TryAgainCommand != null)
                {
                    ShowFeaturedRewardsTitle = true;
                    ShowFeaturedRewardsItems = false;
                    FeaturedRewards = new ObservableRangeCollection<LoyaltyCustomerRewardMiniViewModel>();
                    ShowTryAgain = true;
                    MobileApp.Instance.LogException(ex);
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// A user who is not signed in gets a sign-in alert instead of navigation. For a signed-in
        /// user, a null view model or null reward does nothing.
        /// </summary>
        private async Task NavigateToRewardPageHandler(LoyaltyCustomerRewardMiniViewModel rewardVM)
        {
            if (!Account.Instance.IsLoggedIn)
            {
                ShowAlert("Please Sign In", "Please sign in or create an account to view reward details.", "OK");
            }
            else
            {
                if (rewardVM?.Reward != null)
                {
                    await ShowCustomerReward(rewardVM.Reward);
                }
            }
        }

        /// <summary>
        /// The toolkit generates CarouselViewScrolledCommand from this method, and the view can
        /// bind that command to the carousel's scroll event.
        /// </summary>
        [RelayCommand]
        private void CarouselViewScrolled()
        {
            if (isFirstScroll)
            {
                HomeViewModel.TrackHomePageEvent("featured_rewards");
                isFirstScroll = false;
            }
        }
    }
}
