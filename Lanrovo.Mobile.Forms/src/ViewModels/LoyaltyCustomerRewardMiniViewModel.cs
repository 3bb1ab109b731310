/*
 * Adds typed preparation to LoyaltyCustomerRewardBaseViewModel, and defines a view model that
 * wraps one LoyaltyCustomerRewardMini for display. The constructor stores the reward, the primary
 * flag and the mode, then wires NavigateToReward. The computed properties read Reward each time
 * they are accessed and derive the lock and stock states, the image size and the two caption lines
 * from it. The command handler checks sign-in, then tracks the event, then opens the reward.
 */
using Autofac;
using Lanrovo.Framework.Enums.Loyalty;
using Lanrovo.Mobile.Common;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public abstract class LoyaltyCustomerRewardBaseViewModel<TParameters> : LoyaltyCustomerRewardBaseViewModel, ITalvabexViewModel<TParameters>
    {
        public LoyaltyCustomerRewardBaseViewModel(ILifetimeScope scope) : base(scope)
        {
        }
        public abstract void Prepare(TParameters parameters);
    }

    public class LoyaltyCustomerRewardMiniViewModel : TalvabexViewModel
    {
        /// <summary>
        /// These pass-through getters dereference the backing field directly, so they assume a
        /// non-null reward.
        /// </summary>
        public int Id { get { return _reward.Id; } }
        public string Name { get { return _reward.Name; } }
        public string OnlineCode { get { return _reward.OnlineCode; } }
        public DateTime ExpirationDate { get { return _reward.ExpirationDate; } }
        public string RedemptionInstructions { get { return _reward.RedemptionInstructions; } }

        public string LottieImage => "Banners/RedLanrovoBanner.json";
        private LoyaltyCustomerRewardMini _reward;
        /// <summary>
        /// Only the constructor assigns this property, and the notification names Reward alone.
        /// Derived properties are recomputed whenever they are read.
        /// </summary>
        public LoyaltyCustomerRewardMini Reward { get => _reward; private set { _reward = value; RaisePropertyChanged(nameof(Reward)); } }

        public ICommand NavigateToReward { get; protected set; }
        public ICommand RewardSelected { get; protected set; }

        /// <summary>
        /// Forwarded to HomeViewModel.TrackHomePageEvent when the reward is opened. It stays 0
        /// unless a caller sets it.
        /// </summary>
        public int EventIndexNumber { get; set; }

        public bool IsSignedIn { get { return Account.Instance.IsLoggedIn; } }

        /// <summary>
        /// True only while the reward is unlockable and neither unlocked nor redeemed. For example,
        /// unlockable, not unlocked and not redeemed gives true, while any redemption gives false.
        /// </summary>
        public bool IsLocked
        {
            get
            {
                return Reward.IsUnlockable && !Reward.HasBeenUnlocked && !Reward.HasBeenRedeemed;
            }
        }

        /// <summary>
        /// The out-of-quantity state takes precedence, so a locked reward that is also out of stock
        /// shows the stock state instead of the lock.
        /// </summary>
        public bool ShowLocked
        {
            get
            {
                return IsLocked && !ShowOutOfQuantity;
            }
        }

        /// <summary>
        /// A redeemed reward never counts as out of quantity, whatever its stock status.
        /// </summary>
        public bool ShowOutOfQuantity
        {
            get
            {
                return Reward.IsOutOfQuantity && !Reward.HasBeenRedeemed;
            }
        }

        public string OutOfQuantityCaption
        {
            get
            {
                // This guard keeps the caption empty for redeemed or in-stock rewards, even when
                // OutOfQuantityStatus holds a value.
                if (!ShowOutOfQuantity)
                {
                    return String.Empty;
                }

                switch (Reward.OutOfQuantityStatus)
                {
                    case OutOfQuantityStatus.SoldOut:
                        return "Sold Out";
                    case OutOfQuantityStatus.TemporarilyOutOfStock:
                        // The embedded newline splits this caption across two lines.
                        return "Temporarily \nOut Of Stock";
                    case OutOfQuantityStatus.None:
                    default:
                        return String.Empty;
                }
            }
        }

        public Mode SelectedMode { get; set; }

        public bool IsPrimary { get; set; }

        public string RewardImageUrl
        {
            get
            {
                // Primary tiles get the large landscape image and all others get the small one.
                if (IsPrimary == false)
                {
                    return Reward.ImageUrlLandscapeSmall;
                }
                else
                {
                    return Reward.ImageUrlLandscapeLarge;
                }

            }
        }

        public string DisplayLine1 { get { return Reward.Name.TrimStart(); } }
        public string DisplayLine2
        {
            get
            {
                // Signed-out users see an empty second line in every mode.
                if (IsSignedIn == false)
                {
                    return String.Empty;
                }
                else if (SelectedMode == Mode.My)
                {
                    // DateTime.MinValue means there is no expiration, which leaves the line blank.
                    // Otherwise non-primary tiles use the shorter "Exp" label.
                    if (Reward.ExpirationDate > DateTime.MinValue)
                    {
                        if (IsPrimary == false)
                        {
                            return "Exp " + Reward.ExpirationDate.ToString("M/d/yyyy");
                        }
                        else
                        {
                            return "Expires " + Reward.ExpirationDate.ToString("M/d/yyyy");
                        }
                    }
                    else
                    {
                        return String.Empty;
                    }
                }
                else
                {
                    // Any mode other than My shows the cost. For example, 0 gives "FREE", 1 gives
                    // "1 Point" and 250 gives "250 Points".
                    if (Reward.RequiredPoints == 0)
                    {
                        return "FREE";
                    }
                    else
                    {
                        return $"{Reward.RequiredPoints} Point" + (Reward.RequiredPoints > 1 ? "s" : String.Empty);
                    }
                }
            }
        }

        public LoyaltyCustomerRewardMiniViewModel(ILifetimeScope scope, LoyaltyCustomerRewardMini reward, bool isPrimary = false, Mode mode = Mode.Catalog) : base(scope)
        {
            Reward = reward;
            IsPrimary = isPrimary;
            SelectedMode = mode;

            // The command passes its string parameter to the handler as invokedFrom.
            NavigateToReward = this.SetupAsyncCommand<string>(NavigateToRewardPageHandler);
        }

        private async Task NavigateToRewardPageHandler(string invokedFrom)
        {
            try
            {
                // Signed-out users get an alert, and the handler returns before any tracking or
                // navigation.
                if (Account.Instance.IsLoggedIn == false)
                {
                    ShowAlert("Please Sign In", "Please sign in or create an account to view reward details.", "OK");
                    return;
                }

                if (Reward != null && NavigateToReward != null)
                {
                    // Tracking runs before navigation is awaited, so the event is recorded even if
                    // ShowCustomerReward then fails.
                    HomeViewModel.TrackHomePageEvent("featured_rewards", EventIndexNumber);
                    await ShowCustomerReward(Reward, invokedFrom);
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the alert, the tracking or the navigation are logged rather than
                // rethrown.
                MobileApp.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Returns null when OnlineCode is blank. Otherwise it returns PrefixOnlineCode if that is
        /// non-empty, or else OnlineCode. A whitespace-only prefix still wins, because the prefix
        /// check uses IsNullOrEmpty.
        /// </summary>
        public string GenerateCouponQRCode()
        {
            if (_reward == null || string.IsNullOrWhiteSpace(_reward.OnlineCode))
            {
                return null;
            }

            if (!string.IsNullOrEmpty(_reward.PrefixOnlineCode))
            {
                return _reward.PrefixOnlineCode;
            }

            return _reward.OnlineCode;
        }
    }
}
