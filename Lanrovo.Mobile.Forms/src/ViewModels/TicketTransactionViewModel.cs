/*
 * Wraps one ticket confirmation as an entry in the transactions list. The constructor copies
 * showtime, theater and refund details from the confirmation and showtime. It picks the date the
 * entry is sorted and labelled by: the transaction date for refunds, the show start for purchases.
 * The label text depends on the display filter and on whether that date is today. Opening the
 * entry leads to a refund detail page or to the purchase confirmation page.
 */
using System;
using System.Threading.Tasks;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Autofac;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.Models;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Essentials;
using static Lanrovo.Mobile.Forms.ViewModels.TransactionsViewModel;
using Newtonsoft.Json;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class TicketTransactionViewModel : TransactionViewModel<TicketConfirmation>
    {
        public TicketTransactionViewModel(ILifetimeScope scope, TicketConfirmation confirmation, ConfirmationShowtime showtime, DisplayFilter displayFilter) : base(scope, confirmation)
        {
            DisplayFilter = displayFilter;
            IsRefund = confirmation.IsRefund;
            // The false argument and the scope are passed through to the showtime view-model
            // builder unchanged.
            ConfirmationShowtimeViewModel = showtime.ToViewModel(confirmation, false, scope);
            // A blank or whitespace image URL is replaced with a fixed non-empty string, so the
            // image binding is never given an empty value.
            ImageUrl = (String.IsNullOrWhiteSpace(showtime.MovieImageUrl)) ? "emptyurl" : showtime.MovieImageUrl;
            Description = showtime.Title;
            Showtime = showtime.StartTime;
            ShowAmount = false;
            // Goes through the setter, which also notifies ShowtimeInfo because that string
            // includes the theater name.
            TheaterName = confirmation.Theater.Name;

            // Refunds are dated by when the refund happened; purchases are dated by when the show
            // starts.
            if (IsRefund)
            {
                ItemDate = confirmation.TransactionDate;
            }
            else
            {
                ItemDate = Showtime;
            }
        }

        ConfirmationShowtimeViewModel _confirmationShowtimeViewModel;
        public ConfirmationShowtimeViewModel ConfirmationShowtimeViewModel
        {
            get => _confirmationShowtimeViewModel;
            protected set
            {
                if (Equals(_confirmationShowtimeViewModel, value))
                {
                    return;
                }
                _confirmationShowtimeViewModel = value;
                RaisePropertyChanged();
            }
        }

        public DisplayFilter DisplayFilter { get; }

        string _concessionsString;
        public string ConcessionsString
        {
            get => _concessionsString;
            protected set
            {
                if (String.Equals(_concessionsString, value, StringComparison.Ordinal))
                {
                    return;
                }
                _concessionsString = value;
                RaisePropertyChanged();
            }
        }

        string _theaterName;
        public string TheaterName
        {
            get => _theaterName;
            protected set
            {
                if (String.Equals(_theaterName, value, StringComparison.Ordinal))
                {
                    return;
                }
                _theaterName = value;
                RaisePropertyChanged(nameof(ShowtimeInfo));
                RaisePropertyChanged();
            }
        }


        public override string ImageUrl { get; }
        public override string Description { get; }
        public DateTime Showtime { get; }

        /// <summary>
        /// Built from the show time and theater, for example "7:30 PM at &lt;theater name&gt;" in
        /// whatever format FormatShowtimeTime produces.
        /// </summary>
        public string ShowtimeInfo
        {
            get
            {
                return Showtime.FormatShowtimeTime() + " at " + TheaterName;
            }
        }

        bool _showConcessionSection;
        public bool ShowConcessionSection
        {
            get => _showConcessionSection;
            protected set
            {
                if (_showConcessionSection == value)
                {
                    return;
                }
                _showConcessionSection = value;
                RaisePropertyChanged();
            }
        }

        bool _showSIATButton;
        public bool ShowSIATButton
        {
            get => _showSIATButton;
            protected set
            {
                if (_showSIATButton == value)
                {
                    return;
                }
                _showSIATButton = value;
                RaisePropertyChanged();
            }
        }


        /// <summary>
        /// Upcoming tickets show the time and theater when the date is today, otherwise only the
        /// formatted date, with an empty string when FormatDate gives null. All other filters
        /// prefix "Refunded" or "Purchased"; a refund made today at 14:05 reads "Refunded Today at
        /// 2:05 PM".
        /// </summary>
        protected override string GetItemDateText()
        {
            if (DisplayFilter == DisplayFilter.UpcomingTickets)
            {
                if (ItemDate.Date == DateTime.Today)
                {
                    return $"{ItemDate:h:mm tt} at {TheaterName}";
                }
                else
                {
                    return ItemDate.FormatDate() ?? String.Empty;
                }
            }
            else
            {
                if (IsRefund)
                {
                    if (ItemDate.Date == DateTime.Today)
                    {
                        return $"Refunded Today at {ItemDate:h:mm tt}";
                    }
                    else
                    {
                        return $"Refunded {ItemDate.FormatDate()}";
                    }
                }
                else
                {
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
        }

        /// <summary>
        /// Refunds open the refund detail page with the confirmation object itself. Purchases open
        /// the confirmation page with the confirmation serialized to JSON and PurchaseCompletion
        /// false, which marks it as reopened from history.
        /// </summary>
        protected override async Task ViewTransaction(TicketConfirmation confirmation)
        {
            if (confirmation.IsRefund)
            {
                await Navigate<TicketConfirmationDetailViewModel, TicketConfirmationDetailViewModel.Parameters>(new TicketConfirmationDetailViewModel.Parameters { TicketConfirmation = confirmation }, true);
            }
            else
            {
                await Navigate<BuyTicketsConfirmationViewModel, BuyTicketsConfirmationViewModel.Parameters>(new BuyTicketsConfirmationViewModel.Parameters
                {
                    ConfirmationId = confirmation.Confirmation,
                    TicketConfirmationJson = JsonConvert.SerializeObject(confirmation),
                    PurchaseCompletion = false
                }, true);
            }
        }
    }
}
