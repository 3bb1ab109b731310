using Lanrovo.Framework.Enums.Loyalty;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// Points added (or that would be added) for sharing a reward; Result says why when none are.
    /// </summary>
    public class LoyaltyAddPointsResult
    {
        public int PointsAdded { get; set; }

        public AddLoyaltyPointsResultType Result { get; set; }
    }
}
