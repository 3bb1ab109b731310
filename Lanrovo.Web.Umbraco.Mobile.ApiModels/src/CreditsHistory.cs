/*
 * Wraps a list of credit history items that starts empty; nothing here orders the entries or
 * recomputes RunningBalance.
 */
using System.Collections.Generic;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    public class CreditsHistory
    {
        #region Constructors
        public CreditsHistory()
        {
            CreditHistoryItems = new List<CreditHistoryItem>();
        }
        #endregion

        #region Properties
        public List<CreditHistoryItem> CreditHistoryItems { get; set; }
        #endregion
    }
}
