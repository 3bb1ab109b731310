using System;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// Membership figures for the pause screen.
    /// </summary>
    public class SubscriptionsMainV3
    {
        public decimal MovieClubPrice { get; set; }

        public DateTime NextBillingDate { get; set; }

        /// <summary>
        /// Months a pause lasts.
        /// </summary>
        public int PauseDuration { get; set; }
    }
}
