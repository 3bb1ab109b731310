using System.Collections.Generic;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// One page of the points history.
    /// </summary>
    public class PointsHistoryMini
    {
        public PointsHistoryMini()
        {
            LoyaltyTransactions = new List<LoyaltyTransactionMini>();
        }

        public List<LoyaltyTransactionMini> LoyaltyTransactions { get; set; }
    }
}
