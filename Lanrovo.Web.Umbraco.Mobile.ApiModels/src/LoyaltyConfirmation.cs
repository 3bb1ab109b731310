using System.Collections.Generic;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// Loyalty points earned by a purchase.
    /// </summary>
    public class LoyaltyConfirmation
    {
        public LoyaltyConfirmation()
        {
            LoyaltyResultMessages = new List<LoyaltyResultMessage>();
        }

        /// <summary>
        /// Summary line; blank hides the points section.
        /// </summary>
        public string TotalMessage { get; set; }

        public List<LoyaltyResultMessage> LoyaltyResultMessages { get; set; }
    }
}
