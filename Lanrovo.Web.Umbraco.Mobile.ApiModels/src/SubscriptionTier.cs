using System.Collections.Generic;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// A member's progress towards the next tier, counted in tickets and in visits.
    /// </summary>
    public class SubscriptionTier
    {
        public SubscriptionTier()
        {
            SubscriptionTierBenefits = new List<string>();
        }

        public string SubscriptionTierHeader { get; set; }

        public string SubscriptionTierBenefitsHeader { get; set; }

        public List<string> SubscriptionTierBenefits { get; set; }

        public int TicketsCurrentProgressCount { get; set; }

        public int TicketsPendingCount { get; set; }

        public int TicketsThreshold { get; set; }

        public string TicketsRemainingStatusMessage { get; set; }

        public string TicketsPendingMessage { get; set; }

        public int VisitsCurrentProgressCount { get; set; }

        public int VisitsPendingCount { get; set; }

        public int VisitsThreshold { get; set; }

        public string VisitsRemainingStatusMessage { get; set; }

        public string VisitsPendingMessage { get; set; }
    }
}
