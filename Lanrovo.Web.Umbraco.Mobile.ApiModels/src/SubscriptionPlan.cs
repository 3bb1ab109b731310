using Lanrovo.Framework.Enums.Subscriptions;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// A membership plan the customer can change to.
    /// </summary>
    public class SubscriptionPlan
    {
        public PlanType PlanType { get; set; }

        public string PlanName { get; set; }

        /// <summary>
        /// Price as display text.
        /// </summary>
        public string PlanPrice { get; set; }

        /// <summary>
        /// Billing period text shown under the price.
        /// </summary>
        public string PriceLabel { get; set; }

        /// <summary>
        /// Regular price before savings; zero hides it.
        /// </summary>
        public decimal BasePlanPrice { get; set; }

        public decimal SavingsAmount { get; set; }

        /// <summary>
        /// The page binds Plan.ShowSavingsText to show the savings line only when there are savings.
        /// </summary>
        public bool ShowSavingsText => SavingsAmount > 0m;

        public bool IsCurrentPlan { get; set; }
    }
}
