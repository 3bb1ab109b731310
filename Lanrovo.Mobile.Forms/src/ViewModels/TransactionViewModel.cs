/*
 * Base view models for one purchase entry in a transaction list. The non-generic class reads the
 * refund flag and confirmation number from whichever confirmation type it is given, plus amount
 * and date for subscriptions, and supplies newest-first sorting and date text. The generic
 * subclass keeps the typed confirmation and wires ViewTransactionCommand to a derived type's
 * ViewTransaction handler.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public abstract class TransactionViewModel : TalvabexViewModel
    {
        public bool ShowAmount { get; protected set; } = true;

        public TransactionViewModel(ILifetimeScope scope, object confirmation)
            : base(scope)
        {
            // Fields are filled by matching the runtime type. Any other type, or null, leaves
            // IsRefund false, ConfirmationNumber 0 and ItemDate at its default.
            if (confirmation is TicketConfirmationMini ticketConfirmation)
            {
                IsRefund = ticketConfirmation.IsRefund;
                ConfirmationNumber = ticketConfirmation.Confirmation;
            }
            else if (confirmation is ConcessionConfirmationMini concessionConfirmation)
            {
                IsRefund = concessionConfirmation.IsRefund;
                ConfirmationNumber = concessionConfirmation.Confirmation;
            }
            else if (confirmation is SubscriptionConfirmationMini subscriptionConfirmation)
            {
                IsRefund = false;
                Amount = subscriptionConfirmation.MembershipPrice;
                ItemDate = subscriptionConfirmation.TransactionDate;
                ConfirmationNumber = subscriptionConfirmation.Confirmation;

            }

            // Every non-subscription input is tagged "T", including unmatched types and null.
            TransType = confirmation is SubscriptionConfirmationMini ? "S" : "T";

        }

        public abstract string ImageUrl { get; }

        public abstract string Description { get; }

        public DateTime ItemDate { get; protected set; }

        public bool IsRefund { get; protected set; }

        public string TransType { get; protected set; }

        public string ItemDateText
        {
            get
            {
                return GetItemDateText();
            }
        }

        public decimal Amount { get; }

        public long ConfirmationNumber { get; }

        public ICommand ViewTransactionCommand { get; protected set; }

        /// <summary>
        /// Negates the comparison so a sort puts the newest ItemDate first. Today against yesterday
        /// compares as 1, which is negated to -1.
        /// </summary>
        public static int CompareItemDate(TransactionViewModel x, TransactionViewModel y)
        {
            return -1 * x.ItemDate.CompareTo(y.ItemDate);
        }

        protected virtual string GetItemDateText()
        {
            // Compares calendar days only, so an item bought at 3:05 PM today yields "Purchased
            // Today at 3:05 PM".
            if (ItemDate.Date == DateTime.Today)
            {
                return $"Purchased Today at {ItemDate:h:mm tt}";
            }
            else
            {
                return $"Purchased {ItemDate.FormatDate()}";
            }
        }
    }

    public abstract class TransactionViewModel<T> : TransactionViewModel
        where T : Lanrovo.Web.Umbraco.Mobile.ApiModels.Interfaces.IConfirmationMini
    {
        protected T _confirmation;

        public TransactionViewModel(ILifetimeScope scope, T confirmation)
            : base(scope, confirmation)
        {
            // The base constructor has already run its type checks on this same object before it
            // is stored here.
            _confirmation = confirmation;
            ViewTransactionCommand = SetupAsyncCommand(ViewTransaction);
        }

        protected abstract Task ViewTransaction(T confirmation);

        /// <summary>
        /// Parameterless adapter for SetupAsyncCommand that forwards the confirmation captured at
        /// construction.
        /// </summary>
        private Task ViewTransaction()
        {
            return ViewTransaction(_confirmation);
        }
    }
}
