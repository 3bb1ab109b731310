using System;
using System.Collections.Generic;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// The customer's membership as the Rewards tab, the pause and delay screens and membership
    /// management show it: prices and dates, the benefits of each program, the courtesy
    /// (forced) pause, the tier panels and the savings total.
    /// </summary>
    public class SubscriptionsMainV3
    {
        public SubscriptionsMainV3()
        {
            BenefitsList = new List<Benefits>();
        }

        public decimal MovieClubPrice { get; set; }

        public DateTime NextBillingDate { get; set; }

        /// <summary>
        /// Months a pause lasts.
        /// </summary>
        public int PauseDuration { get; set; }

        /// <summary>
        /// The benefit lines of every program, one entry per program.
        /// </summary>
        public List<Benefits> BenefitsList { get; set; }

        /// <summary>
        /// A courtesy pause the chain put every membership on (for example while theatres are
        /// closed); CourtesyActiveMessage is its HTML notice.
        /// </summary>
        public bool IsCourtesyActive { get; set; }

        public string CourtesyActiveMessage { get; set; }

        /// <summary>
        /// Step of the way out of the courtesy pause; 1 is the first, while billing is still held.
        /// </summary>
        public int UnPausePhase { get; set; }

        public bool CanDelayBilling { get; set; }

        /// <summary>
        /// Billing is delayed now, so the membership can be resumed early.
        /// </summary>
        public bool IsInDelayBillingPeriod { get; set; }

        /// <summary>
        /// A tier member who has to earn the tier again this period.
        /// </summary>
        public bool IsInMCPRequalify { get; set; }

        public bool ShowTierWelcome { get; set; }

        /// <summary>
        /// HTML shown in the tier welcome panel.
        /// </summary>
        public string CurrentTierWelcomeMessage { get; set; }

        /// <summary>
        /// Progress towards the tier; null when the customer has none to show.
        /// </summary>
        public SubscriptionTier CurrentTier { get; set; }

        /// <summary>
        /// A notice for this customer on the Rewards tab; null when there is none.
        /// </summary>
        public Bulletin CustomerBulletin { get; set; }

        /// <summary>
        /// What the membership has saved the customer so far; zero hides the savings panel.
        /// </summary>
        public decimal CumulativeSavings { get; set; }

        /// <summary>
        /// Note on prices that differ by region; empty when there is none.
        /// </summary>
        public string RegionalPricingMessage { get; set; }
    }
}
