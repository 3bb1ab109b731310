using System.Collections.Generic;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// One page of earned points; AccumulationsCount is the total across all pages.
    /// </summary>
    public class LoyaltyAccumulationHistory
    {
        public LoyaltyAccumulationHistory()
        {
            AccumulationHistory = new List<LoyaltyAccumulation>();
        }

        public List<LoyaltyAccumulation> AccumulationHistory { get; set; }

        public int AccumulationsCount { get; set; }
    }
}
