/*
 * Presents one credit history item for display, deriving its name, image, date text and pluralized
 * credit and balance labels from the wrapped item on every read.
 */
using Lanrovo.Web.Umbraco.Mobile.ApiModels;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class SubscriptionsCreditTransactionViewModel
    {
        public CreditHistoryItem CreditTransaction { get; set; }

        public string Name => CreditTransaction.Name;

        public string ImageUrl => CreditTransaction.MovieImageUrl;

        /// <summary>
        /// Full month name, two-digit day and year, formatted with the current culture.
        /// </summary>
        public string TransactionDateText => CreditTransaction.TransactionDate.ToString("MMMM dd, yyyy");

        public bool IsConcessionPurchase => CreditTransaction.IsConcessionPurchase;

        public string CreditText
        {
            get
            {
                if (!CreditTransaction.IsRefunded)
                {
                    // A count of 1 reads "1 Credit"; any other count, including 0, gets "Credits".
                    return $"{CreditTransaction.Credits} Credit{(CreditTransaction.Credits == 1 ? string.Empty : "s")}";
                }
                else
                {
                    return "Refunded";
                }
            }
        }

        /// <summary>
        /// Pluralized the same way, and shown even when the item is refunded.
        /// </summary>
        public string CreditTextBalance => $"{CreditTransaction.RunningBalance} Credit{(CreditTransaction.RunningBalance == 1 ? string.Empty : "s")}";

        public SubscriptionsCreditTransactionViewModel(CreditHistoryItem creditTransaction)
        {
            this.CreditTransaction = creditTransaction;
        }
    }
}
