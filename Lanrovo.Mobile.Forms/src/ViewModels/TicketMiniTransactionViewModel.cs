/*
 * Builds one row of a transactions list from a ticket confirmation and its showtime. The
 * constructor copies title, image, showtime start and theater into display properties, wraps both
 * models in a ConfirmationShowtimeMiniViewModel and picks ItemDate. GetItemDateText turns ItemDate
 * into a label chosen by the display filter and the refund flag. ViewTransaction opens the ticket
 * confirmation screen for a given confirmation.
 */
using System;
using System.Threading.Tasks;
using Autofac;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class TicketMiniTransactionViewModel : TransactionViewModel<TicketConfirmationMini>
    {
        private ConfirmationShowtimeMiniViewModel _confirmationShowtimeMiniViewModel;

        public TransactionsViewModel.DisplayFilter DisplayFilter { get; }

        public TicketMiniTransactionViewModel(ILifetimeScope scope, TicketConfirmationMini confirmation,
            ConfirmationShowtimeMini showtime, TransactionsViewModel.DisplayFilter displayFilter) : base(scope,
            confirmation)
        {
            DisplayFilter = displayFilter;

            IsRefund = confirmation.IsRefund;
            ConfirmationShowtimeMiniViewModel = new ConfirmationShowtimeMiniViewModel(scope, showtime, confirmation);

            // A null, empty or whitespace image URL falls back to a fixed placeholder string, so
            // the row always has a value to bind.
            ImageUrl = !string.IsNullOrWhiteSpace(showtime.MovieImageUrl) ? showtime.MovieImageUrl : "emptyurl";
            Description = showtime.Title;
            Showtime = showtime.StartTime;
            ShowAmount = false;

            TheaterName = confirmation.TheaterName;

            // ItemDate feeds GetItemDateText: a purchase is dated by its showtime start, a refund
            // by its transaction date.
            if (!IsRefund)
            {
                ItemDate = Showtime;
            }
            else
            {
                ItemDate = confirmation.TransactionDate;
            }
        }

        public ConfirmationShowtimeMiniViewModel ConfirmationShowtimeMiniViewModel
        {
            get => _confirmationShowtimeMiniViewModel;
            protected set
            {
                _confirmationShowtimeMiniViewModel = value;
                // Raising the change notification lets bound views pick up a replaced child view
                // model.
                RaisePropertyChanged(nameof(ConfirmationShowtimeMiniViewModel));
            }
        }

        public string ConcessionsString { get; protected set; }
        public string TheaterName { get; protected set; }

        public override string ImageUrl { get; }

        public override string Description { get; }

        public DateTime Showtime { get; }

        /// <summary>
        /// Example: a 19:30 showtime yields the formatted time, then " at ", then the theater name.
        /// </summary>
        public string ShowtimeInfo => Showtime.FormatShowtimeTime() + " at " + TheaterName;

        public bool ShowConcessionSection { get; protected set; }

        public bool ShowSIATButton { get; protected set; }

        protected override string GetItemDateText()
        {
            // The filter is checked before the refund flag, so a refunded ticket shown under
            // UpcomingTickets still gets this label. A date of today gives the time and theater;
            // any other date gives the formatted date, or "" if FormatDate returns null.
            if (DisplayFilter == TransactionsViewModel.DisplayFilter.UpcomingTickets)
            {
                return ItemDate.Date == DateTime.Today ? $"{ItemDate:h:mm tt} at {TheaterName}" : ItemDate.FormatDate() ?? "";
            }

            if (IsRefund)
            {
                return ItemDate.Date == DateTime.Today
                    ? $"Refunded Today at {ItemDate:h:mm tt}"
                    : "Refunded " + ItemDate.FormatDate();
            }

            // Example: a purchase whose ItemDate is today at 19:05 gives "Purchased Today at 7:05
            // PM".
            return ItemDate.Date == DateTime.Today
                ? $"Purchased Today at {ItemDate:h:mm tt}"
                : "Purchased " + ItemDate.FormatDate();
        }

        protected override async Task ViewTransaction(TicketConfirmationMini confirmation)
        {
            // The confirmation screen is looked up by this confirmation's id and email, with
            // PurchaseCompletion set to false.
            await Navigate<BuyTicketsConfirmationViewModel, BuyTicketsConfirmationViewModel.Parameters>(
                new BuyTicketsConfirmationViewModel.Parameters
                {
                    ConfirmationId = confirmation.Confirmation,
                    EmailId = confirmation.Email,
                    PurchaseCompletion = false,
                }, true);
        }
    }
}
