/*
 * Item view model for one reward in a list. It repeats the base view model's lock and out-of-stock
 * rules and adds an image and a second display line that depend on IsPrimary and the list Mode.
 * NavigateToReward requires a signed-in account, then passes the reward and a caller string to
 * ShowCustomerReward. The item's Reward, IsPrimary and SelectedMode are set once in the
 * constructor but remain publicly settable.
 */
using Autofac;
using Lanrovo.Framework.Enums.Loyalty;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class LoyaltyCustomerRewardViewModel : TalvabexViewModel
    {
        public LoyaltyCustomerReward Reward { get; set; }

        public ICommand NavigateToReward { get; protected set; }

        public ICommand RewardSelected { get; protected set; }

        public bool IsSignedIn
        {
            get
            {
                return Account.Instance.IsLoggedIn;
            }
        }

        public bool IsLocked
        {
            get
            {
                return Reward.IsUnlockable && !Reward.HasBeenUnlocked && !Reward.HasBeenRedeemed;
            }
        }

        public bool ShowLocked
        {
            get
            {
                return IsLocked && !ShowOutOfQuantity;
            }
        }

        public bool ShowOutOfQuantity
        {
            get
            {
                // Same rule as the base view model: unredeemed, and an end date of today or later.
                return Reward.IsOutOfQuantity && !Reward.HasBeenRedeemed && Reward.EndDate >= DateTime.Today;
            }
        }

        public string OutOfQuantityCaption
        {
            get
            {
                if (!ShowOutOfQuantity)
                {
                    return string.Empty;
                }

                switch (Reward.OutOfQuantityStatus)
                {
                    case OutOfQuantityStatus.OutOfRegularQuantity:
                        // Same captions as the base view model, except the line break falls after
                        // "Temporarily ".
                        return "Temporarily \nOut Of Stock";
                    case OutOfQuantityStatus.SoldOut:
                        return "Sold Out";
                    default:
                        return string.Empty;
                }
            }
        }

        public Mode SelectedMode { get; set; }

        public bool IsPrimary { get; set; }

        public string RewardImageUrl
        {
            get
            {
                // Primary items use the large landscape image, and all others use the small one.
                return !IsPrimary ?
                    Reward.ImageUrlLandscapeSmall :
                    Reward.ImageUrlLandscapeLarge;
            }
        }

        public string DisplayLine1
        {
            get
            {
                // Only leading whitespace is removed. Trailing whitespace is kept.
                return Reward.Name.TrimStart();
            }
        }

        public string DisplayLine2
        {
            get
            {
                // Signed-out users see no second line in any mode.
                if (!IsSignedIn)
                {
                    return string.Empty;
                }

                // Outside MyRewards the line shows cost: 0 gives "FREE", 1 gives "1 Point", and 3
                // gives "3 Points". It uses no thousands separator.
                if (SelectedMode != Mode.MyRewards)
                {
                    return Reward.RequiredPoints != 0 ?
                        $"{Reward.RequiredPoints} Point" + (Reward.RequiredPoints > 1 ? "s" : string.Empty) :
                        $"FREE";
                }
                else if (Reward.ExpirationDate > DateTime.MinValue)
                {
                    // In MyRewards the expiry uses M/d/yyyy, prefixed "Expires" on primary items
                    // and "Exp" otherwise. A MinValue date means no expiry and yields an empty
                    // line.
                    return IsPrimary ?
                        $"Expires {Reward.ExpirationDate.ToString("M/d/yyyy")}" :
                        $"Exp {Reward.ExpirationDate.ToString("M/d/yyyy")}";
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public LoyaltyCustomerRewardViewModel(ILifetimeScope scope, LoyaltyCustomerReward reward, bool isPrimary, Mode mode) : base(scope)
        {
            Reward = reward;
            IsPrimary = isPrimary;
            SelectedMode = mode;

            // The command's string parameter is passed through as invokedFrom.
            NavigateToReward = SetupAsyncCommand<string>(NavigateToRewardPageHandler);
        }

        private async Task NavigateToRewardPageHandler(string invokedFrom)
        {
            // Signed-out users get an alert and no navigation.
            if (!Account.Instance.IsLoggedIn)
            {
                ShowAlert("Please Sign In", "Please sign in or create an account to view reward details.", "OK");
                return;
            }

            // If there is no reward or no command, nothing happens.
            if (Reward != null && NavigateToReward != null)
            {
                await ShowCustomerReward(Reward, invokedFrom);
            }
        }
    }
}
