/*
 * Base view model for screens that show one customer reward. It turns the reward's fields into
 * captions and flags for points cost, redemption date, expiry, lock state and stock status. Each
 * caption is recomputed on every read from CustomerReward, which only subclasses can set. Setting
 * it raises a change notification for CustomerReward alone, so dependent captions refresh only
 * when a subclass raises them. Most getters read the reward without a null check and require it to
 * be set first. ExpiresCaption and RedemptionPointsCaption are the exceptions.
 */
using Autofac;
using Lanrovo.Framework.Enums.Loyalty;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using System;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class LoyaltyCustomerRewardBaseViewModel : LoyaltyBaseViewModel
    {
        /// <summary>
        /// Used when a ticket reward reports zero expiration days.
        /// </summary>
        private const int DefaultTicketRewardExpirationDays = 30;

        private string _invokedFrom;
        public string InvokedFrom { get => _invokedFrom; set => SetProperty(ref _invokedFrom, value); }

        private LoyaltyCustomerReward _customerReward;
        public LoyaltyCustomerReward CustomerReward
        {
            get
            {
                return _customerReward;
            }

            protected set
            {
                _customerReward = value;
                // Only this property is notified. Captions derived from the reward are not.
                RaisePropertyChanged("CustomerReward");
            }
        }

        public string PointsCaption
        {
            get
            {
                // Examples: 0 gives "FREE", 1 gives "1 Point", and 2500 gives "2,500 Points". The
                // group separator follows the current culture.
                return CustomerReward.RequiredPoints == 0
                        ? "FREE"
                        : $"{CustomerReward.RequiredPoints.ToString("#,##0")} {(CustomerReward.RequiredPoints == 1 ? "Point" : "Points")}";
            }
        }

        public string RedeemedCaption
        {
            get
            {
                // The format gives the full month name, an unpadded day and a four-digit year.
                return $"Redeemed {CustomerReward.DateRedeemed.ToString("MMMM d, yyyy")}";
            }
        }

        public virtual string ExpiresCaption
        {
            get
            {
                try
                {
                    // An expiration date of DateTime.MinValue means no expiration and yields an
                    // empty caption.
                    if (CustomerReward != null && CustomerReward.ExpirationDate > DateTime.MinValue)
                    {
                        //Get TicketReward Expiration Days from rewards Api if customer is not a subscriber
                        if (CustomerReward.Type == RewardType.Ticket)
                        {
                            // Comparing with false means a null account or status gives null, not
                            // false. So subscribers and an unknown status both get an empty
                            // caption, and ticket rewards never show a calendar date.
                            if (Account.Instance?.CustomerAcctStatus?.HasSubscriptionBenefits == false)
                            {
                                // Example: 0 days becomes 30, giving "Expires 30 days after
                                // redemption." A value of 1 gives "Expires 1 day after
                                // redemption."
                                var expirationDays = CustomerReward.TicketRewardExpirationDays == 0 ? DefaultTicketRewardExpirationDays : CustomerReward.TicketRewardExpirationDays;
                                return $"Expires {expirationDays} day{(expirationDays != 1 ? "s" : string.Empty)} after redemption.";
                            }
                        }
                        else
                        {
                            return $"Expires {CustomerReward.ExpirationDate.ToString("MMMM d, yyyy")}";
                        }

                    }

                    return string.Empty;
                }
                catch (Exception ex)
                {
                    // Any failure is logged and an empty caption is returned, so a binding reading
                    // this never sees an exception.
                    MobileApp.Instance.LogException(ex);
                    return string.Empty;
                }
            }
        }

        public string LegalInfoHeaderCaption
        {
            get
            {
                return "Rules and Regulations";
            }
        }

        public string RedemptionPointsCaption
        {
            get
            {
                if (_customerReward == null)
                {
                    return string.Empty;
                }

                // Example: 1 gives "1 point redeemed for". There is no thousands separator, unlike
                // PointsCaption.
                return _customerReward.RequiredPoints == 1 ? $"{_customerReward.RequiredPoints} point redeemed for" : $"{_customerReward.RequiredPoints} points redeemed for";
            }
        }

        public bool IsLocked
        {
            get
            {
                // A reward is locked only if it is unlockable and has been neither unlocked nor
                // redeemed.
                return _customerReward.IsUnlockable && !_customerReward.HasBeenUnlocked && !_customerReward.HasBeenRedeemed;
            }
        }

        public bool ShowLocked
        {
            get
            {
                // The out-of-stock state takes precedence, so the lock is hidden while stock is
                // unavailable.
                return IsLocked && !ShowOutOfQuantity;
            }
        }

        public bool CanRedeem
        {
            get
            {
                // Redemption ignores the lock state and is blocked only while busy or out of
                // stock.
                if (IsBusy)
                {
                    return false;
                }
                else if (ShowOutOfQuantity)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        public bool ShowOutOfQuantity
        {
            get
            {
                // Using >= DateTime.Today means a reward ending today still shows as out of stock.
                // Redeemed or ended rewards never do.
                return _customerReward.IsOutOfQuantity && !_customerReward.HasBeenRedeemed && _customerReward.EndDate >= DateTime.Today;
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

                // Any other status gives an empty caption even when ShowOutOfQuantity is true. The
                // "\n" splits the first caption over two lines.
                switch (_customerReward.OutOfQuantityStatus)
                {
                    case OutOfQuantityStatus.OutOfRegularQuantity:
                        return "Temporarily\n Out Of Stock";
                    case OutOfQuantityStatus.SoldOut:
                        return "Sold Out";
                    default:
                        return string.Empty;
                }
            }
        }

        public string RedeemPreStateText
        {
            get
            {
                // Custom button text is upper-cased. Blank text falls back to "REDEEM" here and to
                // "OPEN" below.
                if (!string.IsNullOrWhiteSpace(CustomerReward.RedeemPreStateText))
                {
                    return CustomerReward.RedeemPreStateText.ToUpper();
                }
                else
                {
                    return "REDEEM";
                }
            }
        }

        public string RedeemPostStateText
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(CustomerReward.RedeemPostStateText))
                {
                    return CustomerReward.RedeemPostStateText.ToUpper();
                }
                else
                {
                    return "OPEN";
                }
            }
        }

        public LoyaltyCustomerRewardBaseViewModel(ILifetimeScope scope) : base(scope)
        {
        }
    }
}
