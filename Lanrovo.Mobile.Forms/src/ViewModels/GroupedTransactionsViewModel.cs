using System;
using Autofac;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.Utilities;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    /// <summary>
    /// The rows of the order history that fall on one date, shown under a date header. The
    /// transactions list adds the rows to GrpTransactions as it walks its date-sorted list.
    /// </summary>
    public class GroupedTransactionsViewModel : TalvabexViewModel
    {
        public GroupedTransactionsViewModel(ILifetimeScope scope, DateTime groupDate) : base(scope)
        {
            GroupDate = groupDate;
            GrpTransactions = new ObservableRangeCollection<TransactionViewModel>();
            MakeThreadSafe(GrpTransactions);
        }

        /// <summary>
        /// The date of the first row added; only its date part matters to the header and the sort.
        /// </summary>
        public DateTime GroupDate { get; }

        /// <summary>
        /// "Today" for today's group, otherwise the weekday and date, for example "Friday, May 05".
        /// </summary>
        public string GroupDateText => GroupDate.DateFormatted();

        public ObservableRangeCollection<TransactionViewModel> GrpTransactions { get; }

        /// <summary>
        /// Oldest date first, so upcoming groups read from the soonest show onwards. The rows come
        /// in newest first (TransactionViewModel.CompareItemDate), which is why the upcoming groups
        /// are sorted again with this comparer.
        /// </summary>
        public static int CompareGroupDate(GroupedTransactionsViewModel x, GroupedTransactionsViewModel y)
        {
            return x.GroupDate.Date.CompareTo(y.GroupDate.Date);
        }
    }
}
