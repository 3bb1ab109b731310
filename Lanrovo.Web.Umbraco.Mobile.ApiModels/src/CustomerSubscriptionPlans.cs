/*
 * Lists a customer's subscription plans with tooltip and renewal-rate texts; SubscriptionPlans
 * starts empty, while both strings start null.
 */
using System.Collections.Generic;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    public class CustomerSubscriptionPlans
    {
        public CustomerSubscriptionPlans()
        {
            SubscriptionPlans = new List<SubscriptionPlan>();
        }

        public List<SubscriptionPlan> SubscriptionPlans { get; set; }

        public string PendingPlanChangeToolTip { get; set; }

        public string AnnualPlanRenewalRateMessage { get; set; }
    }
}
