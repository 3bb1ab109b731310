using Lanrovo.Framework.Enums.Loyalty;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// Outcome of redeeming a reward; Redemption is set on success, ResultDetail explains a failure.
    /// </summary>
    public class LoyaltyRedemptionResult
    {
        public LoyaltyRedemptionResultType Result { get; set; }

        public string ResultDetail { get; set; }

        public LoyaltyRedemption Redemption { get; set; }
    }
}
