/*
 * Builds one row of the transaction list for a concession order. The constructor wraps the
 * confirmation in a ConcessionConfirmationMiniViewModel and copies its image, concession list and
 * start time into display properties. The row's date text depends on the display filter and on
 * whether the order was refunded. Opening the row navigates to the full concessions confirmation
 * page for that order.
 */
using System;
using System.Threading.Tasks;
using Autofac;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class SIATTransactionViewModel : TransactionViewModel<ConcessionConfirmationMini>
    {
        private ConcessionConfirmationMiniViewModel _concessionConfirmationMiniViewModel;
        
        public TransactionsViewModel.DisplayFilter DisplayFilter { get; }

        public SIATTransactionViewModel(ILifetimeScope scope, ConcessionConfirmationMini confirmation, TransactionsViewModel.DisplayFilter displayFilter) : base(scope, confirmation)
        {
            DisplayFilter = displayFilter;

            // Read before ItemDate is chosen below, since refunds and purchases date the row
            // differently.
            IsRefund = confirmation.IsRefund;
            ConcessionConfirmationMiniVM = new ConcessionConfirmationMiniViewModel(Scope, confirmation);
            
            ImageUrl = ConcessionConfirmationMiniVM.ConcessionImageUrl;
            ConcessionsString = ConcessionConfirmationMiniVM.ConcessionListString;
            Showtime = ConcessionConfirmationMiniVM.StartTime;
            ShowAmount = false;
            TheaterName = confirmation.TheaterName;

            // A purchase is dated by its showtime, a refund by the date the refund happened.
            if (!IsRefund) ItemDate = Showtime;
            else ItemDate = confirmation.TransactionDate;
        }
        
        public ConcessionConfirmationMiniViewModel ConcessionConfirmationMiniVM
        {
            get => _concessionConfirmationMiniViewModel;
            protected set
            {
                _concessionConfirmationMiniViewModel = value;
                RaisePropertyChanged();
            }
        }
        
        public string ConcessionsString { get; protected set; }

        public string TheaterName { get; protected set; }
        
        public override string ImageUrl { get; }

        public override string Description { get; }

        public DateTime Showtime { get; }

        /// <summary>
        /// For example, a 7:30 PM start at a theater named Riverside reads "&lt;formatted time&gt;
        /// at Riverside".
        /// </summary>
        public string ShowtimeInfo => $"{Showtime.FormatShowtimeTime()} at {TheaterName}";

        public bool ShowConcessionSection { get; protected set; }

        /// <summary>
        /// The upcoming-tickets filter is checked first, so a refund shown under that filter still
        /// gets the showtime wording.
        /// </summary>
        protected override string GetItemDateText()
        {
            // Special case for upcoming orders
            if (DisplayFilter == TransactionsViewModel.DisplayFilter.UpcomingTickets)
            {
                // A row dated today at 7:30 PM shows "7:30 PM at <theater>". Another day shows
                // FormatDate's result, or an empty string if that is null.
                return ItemDate.Date == DateTime.Today ? 
                    $"{ItemDate:h:mm tt} at {TheaterName}" :
                    ItemDate.FormatDate() ?? "";
            }

            if (IsRefund)
            {
                // A refund made today at 2:05 PM reads "Refunded Today at 2:05 PM". Earlier
                // refunds read "Refunded <formatted date>".
                return ItemDate.Date == DateTime.Today ? 
                    $"Refunded Today at {ItemDate:h:mm tt}" : 
                    $"Refunded {ItemDate.FormatDate()}";
            }

            return ItemDate.Date == DateTime.Today ? 
                $"Purchased Today at {ItemDate:h:mm tt}" : 
                $"Purchased {ItemDate.FormatDate()}";
        }

        protected override async Task ViewTransaction(ConcessionConfirmationMini confirmation)
        {
            // The confirmation page is opened from the order's showtime id, confirmation id and
            // email, with PurchaseCompletion set to false.
            await Navigate<BuyConcessionsConfirmationViewModel, BuyConcessionsConfirmationViewModel.Parameters>(new BuyConcessionsConfirmationViewModel.Parameters
            {
                ShowtimeId = confirmation.ShowTimeId,
                ConfirmationId = confirmation.Confirmation,
                EmailId = confirmation.Email,
                PurchaseCompletion = false
            }, true);
        }
    }
}
