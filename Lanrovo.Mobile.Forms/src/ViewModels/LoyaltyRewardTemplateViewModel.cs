/*
 * Shows one section of the loyalty main screen, either featured rewards or the user's redeemed
 * rewards, chosen by the LoyaltyRewardType passed in. The constructor copies the parent
 * LoyaltyMainMiniViewModel's try-again state and then calls SetUp. SetUp copies the parent's
 * matching reward list, empty-state text and flag into this section. Taps on a reward or on the
 * view-all link go back to the parent's matching command, so the section holds no navigation logic
 * of its own.
 */
using System;
using System.Linq;
using System.Windows.Input;
using Autofac;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Lanrovo.Mobile.Forms.Enums;
using Lanrovo.Mobile.Forms.Utilities;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public partial class LoyaltyRewardTemplateViewModel : TalvabexViewModel
    {
        [ObservableProperty]
        private string _sectionTitle;

        [ObservableProperty]
        private string _viewAllLinkText;

        [ObservableProperty]
        private string _noRewardsText;

        [ObservableProperty]
        private bool _showNoRewardsText;

        private readonly LoyaltyMainMiniViewModel _loyaltyMainViewModel;
        private readonly LoyaltyRewardType _loyaltyRewardType;

        /// <summary>
        /// A separate collection from the parent's lists; SetUp fills it once from a ToList
        /// snapshot, so later changes to the parent's collections do not appear here.
        /// </summary>
        public ObservableRangeCollection<LoyaltyCustomerRewardMiniViewModel> RewardViewModels { get; }

        public LoyaltyRewardTemplateViewModel(ILifetimeScope scope, LoyaltyMainMiniViewModel loyaltyMainVM, ICommand tryAgainCommand, LoyaltyRewardType loyaltyRewardType) : base(scope)
        {
            _loyaltyMainViewModel = loyaltyMainVM;
            // Read once at construction; later changes to the parent's ShowTryAgain are not copied
            // into this section.
            ShowTryAgain = _loyaltyMainViewModel.ShowTryAgain;
            TryAgainCommand = tryAgainCommand;
            _loyaltyRewardType = loyaltyRewardType;

            // Must exist before SetUp runs, because SetUp calls ReplaceRange on it.
            RewardViewModels = new ObservableRangeCollection<LoyaltyCustomerRewardMiniViewModel>();
            MakeThreadSafe(RewardViewModels);

            SetUp();
        }

        private void SetUp()
        {
            // There is no default case, so any other LoyaltyRewardType leaves the titles and texts
            // null and the list empty.
            switch (_loyaltyRewardType)
            {
                case LoyaltyRewardType.Featured:
                    SectionTitle = "Featured Rewards";
                    ViewAllLinkText = "View All Available Rewards";
                    RewardViewModels.ReplaceRange(_loyaltyMainViewModel.AvailableRewardsVM.ToList());
                    NoRewardsText = _loyaltyMainViewModel.NoFeaturedRewardsText;
                    ShowNoRewardsText = _loyaltyMainViewModel.ShowNoFeaturedRewardsText;
                    TryAgainHeaderText = string.Empty;
                    TryAgainHelpText = "Unable to download featured rewards";
                    break;

                case LoyaltyRewardType.Redeemed:
                    SectionTitle = "Your Rewards";
                    ViewAllLinkText = "View All Your Rewards";
                    RewardViewModels.ReplaceRange(_loyaltyMainViewModel.RedeemedRewardsVM.ToList());
                    NoRewardsText = _loyaltyMainViewModel.NoYourRewardsText;
                    ShowNoRewardsText = _loyaltyMainViewModel.ShowNoYourRewardsText;
                    TryAgainHeaderText = string.Empty;
                    TryAgainHelpText = "Unable to download your rewards";
                    break;
            }
        }

        /// <summary>
        /// The toolkit generates RewardSelectedCommand from this method; it forwards the tapped
        /// item to the parent's command that matches this section's type.
        /// </summary>
        [RelayCommand]
        private void RewardSelected(LoyaltyCustomerRewardMiniViewModel vm)
        {
            try
            {
                switch (_loyaltyRewardType)
                {
                    case LoyaltyRewardType.Featured:
                        _loyaltyMainViewModel.AvailableRewardSelectedCommand.Execute(vm);
                        break;

                    case LoyaltyRewardType.Redeemed:
                        _loyaltyMainViewModel.RedeemedRewardSelectedCommand.Execute(vm);
                        break;
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the parent's command are logged and not rethrown, so a failed
                // tap leaves the section as it was.
                MobileApp.Instance.LogException(ex);
            }
        }

        [RelayCommand]
        private void ViewAllSelected()
        {
            try
            {
                switch (_loyaltyRewardType)
                {
                    case LoyaltyRewardType.Featured:
                        // Passes null because the parent's view-all commands are run without a
                        // parameter.
                        _loyaltyMainViewModel.ViewAllAvailableSelectedCommand.Execute(null);
                        break;

                    case LoyaltyRewardType.Redeemed:
                        _loyaltyMainViewModel.ViewAllRedeemedSelectedCommand.Execute(null);
                        break;
                }
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
        }
    }
}
