/*
 * Wraps a ticket price in a new line-item view model, passing along the lifetime scope its
 * constructor takes.
 */
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Autofac;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public static class TicketPricev2Extensions
    {
        public static BuyTicketsLineItemViewModel ToBuyTicketsLineItemViewModel(this TicketPricev2 ticketPrice, ILifetimeScope scope)
        {
            return new BuyTicketsLineItemViewModel(scope, ticketPrice);
        }
    }
}
