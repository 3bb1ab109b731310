using Lanrovo.Framework.Enums.Customer;
using Lanrovo.Framework.Enums.Subscriptions;
using System;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// Subscription state of a customer, plus the rules that derive flags and adjust state after
    /// loading.
    /// </summary>
    public class CustomerAccountStatus
    {
        #region Methods

        /// <summary>
        /// NextBillingDate is MinValue, so after a device refresh any later date downgrades a
        /// non-loyalty account.
        /// </summary>
        public static CustomerAccountStatus CreateDefault()
        {
            var status = new CustomerAccountStatus
            {
                NextBillingDate = DateTime.MinValue,
                PaymentStatus = PaymentStatus.Valid,

            };

            // Set the defaults(some flags are based on the defaults containing default values)
            status.DowngradeToMovieFan();

            // Result is AccountStatus.None on the Loyalty program with a valid payment.
            return status;
        }

        #endregion

        #region Properties

        public AccountStatus AccountStatus { get; set; }

        public Program Program { get; set; }

        public DateTime NextBillingDate { get; set; }

        public DateTime? PauseStartDate { get; set; }

        public DateTime? PauseEndDate { get; set; }

        public string PauseLimitations { get; set; }

        public PaymentStatus PaymentStatus { get; set; }

        public bool IsOnHold { get; set; }

        public string PaymentErrorDesc { get; set; }

        public bool HasPendingPause { get; set; }

        public int SubscriptionTier { get; set; }

        public string SubscriptionTierName { get; set; }

        public Message QrCodePanelBottomMessage { get; set; }

        public Message QrCodePanelTopMessage { get; set; }

        public Message SubscriptionsTierProgressMessage { get; set; }

        public Message HomePageSubscriptionsTierWelcomeMessage { get; set; }

        public DateTime? SubscriptionTierEarnedDate { get; set; }
        #endregion



        #region Boolean Flags


        /// <summary>
        /// Can the account be cancelled?
        /// </summary>
        public bool CanCancel => IsActive || IsPaused;

        /// <summary>
        /// Can a membership be resumed? Several sources of this:
        /// * Paused account
        /// * Pending pause
        /// * Pending plan change
        /// </summary>
        public bool CanResume => HasPendingPause || IsPaused || AccountStatus == AccountStatus.PendingPlanChange;

        /// <summary>
        /// Only cancelled accounts can be reactivated; expired ones cannot.
        /// </summary>
        public bool CanReactivate => IsCancelled;

        /// <summary>
        /// Can a membership and plan be reactivated?
        /// </summary>
        public bool CanReactivateAndUpgrade => CanReactivate && Program == Program.Membership;

        /// <summary>
        /// Can a membership be upgraded?, This was changed to instead test for eligability to upgrade,
        /// primarily testing for a loyalty member or membership member(see below). 
        /// The requirement for membership members to have an active membership was not removed, however.
        /// </summary>
        public bool CanUpgrade => Program == Program.Loyalty || (Program == Program.Membership && IsActive);

        /// <summary>
        /// Cancelled still counts, since a cancelled membership is treated as held.
        /// </summary>
        public bool HasSubscriptionMembership  => IsActive || IsPaused || IsCancelled;

        /// <summary>
        /// Does the customer have an active subscription membership and have benefits associated with
        /// their membership?
        /// </summary>
        public bool HasSubscriptionBenefits => (IsActive || IsCancelled) && !IsOnHold;

        /// <summary>
        /// Do they have an invalid payment on their account?
        /// </summary>
        public bool HasInvalidPayment => IsActive && PaymentStatus == PaymentStatus.Invalid;

        /// <summary>
        /// Is the account active?
        /// </summary>
        public bool IsActive => AccountStatus == AccountStatus.Active || AccountStatus == AccountStatus.PendingPlanChange;

        /// <summary>
        /// Is the account paused?
        /// </summary>
        public bool IsPaused => AccountStatus == AccountStatus.Pause;

        /// <summary>
        /// Is the account cancelled?
        /// </summary>
        bool IsCancelled => AccountStatus == AccountStatus.Canceled;

        /// <summary>
        /// Is the account expired?
        /// </summary>
        public bool IsExpired => AccountStatus == AccountStatus.Expired;

        /// <summary>
        /// Logic here is different from the site. This is doing date comparisons for the device.
        /// </summary>
        public DateTime EffectiveNextBillingDate => HasPendingPause || AccountStatus == AccountStatus.Pause ? PauseEndDate.Value : NextBillingDate;

        #endregion

        #region After WS Load and/or OnApplicationStart

        /// <summary>
        /// Call Apply Business Rules to adjust data.
        /// </summary>
        public void UpdateAfterLoadingFromWebService()
        {
            // Only paused accounts are corrected; other statuses are left as loaded.
            if (IsPaused)
            {
                // There's been latest data that shows that the status has been updated on the WS
                // If the pause dates have already been cleared or null, then we should go back to active.
                if (!PauseStartDate.HasValue || !PauseEndDate.HasValue)
                {
                    // A pause missing either date is treated as already ended.
                    AccountStatus = AccountStatus.Active;
                }
            }
        }

        #endregion

        #region On Resume From Background

        /// <summary>
        /// If we detect this is a resume and it is after the effective next billing date,
        /// the account is downgraded.
        /// </summary>
        public void UpdateAfterLoadingFromDevice(DateTime today)
        {
            // Unknown is treated as valid so it does not raise an invalid payment.
            if (PaymentStatus == PaymentStatus.Unknown)
            {
                PaymentStatus = PaymentStatus.Valid;
            }

            // Loyalty-only accounts have no billing or pause dates to check.
            if (Program != Program.Loyalty)
            {
                // Check pending pause
                if (HasPendingPause && today > PauseStartDate)
                {
                    // Must run before the date check below, because EffectiveNextBillingDate then
                    // uses PauseEndDate, which throws if null.
                    AccountStatus = AccountStatus.Pause;
                }

                // For example, with a pause ending on the 10th, a check on the 11th downgrades. A
                // null PauseStartDate makes the comparison above false.
                if (today > EffectiveNextBillingDate)
                {
                    DowngradeToMovieFan();
                }
            }
        }

        #endregion
        #region Business Rules and Operations

        /// <summary>
        /// Downgrades the account to a movie fan.
        /// </summary>
        void DowngradeToMovieFan()
        {
            // None with Loyalty makes every subscription flag false.
            AccountStatus = AccountStatus.None;
            Program = Program.Loyalty;
        }

        #endregion
    }
}
