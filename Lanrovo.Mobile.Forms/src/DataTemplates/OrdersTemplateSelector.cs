/*
 * Pairs each order-history transaction view model (ticket, SIAT, subscription) with its view, so
 * the base selector can pick a template for each transaction row.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Mobile.Forms.Views;

namespace Lanrovo.Mobile.Forms.DataTemplates
{
    public class OrdersTemplateSelector : ViewDataTemplateSelector
    {
        public OrdersTemplateSelector()
        {
            Register<TicketMiniTransactionViewModel, TicketTransactionView>();
            Register<SIATTransactionViewModel, SIATTransactionView>();
            Register<SubscriptionTransactionViewModel, SubscriptionTransactionView>();
        }
    }
}
