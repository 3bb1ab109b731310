/*
 * Maps today's ticket-confirmation and concession-confirmation view models to their list item
 * views for the base selector.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Mobile.Forms.Views;

namespace Lanrovo.Mobile.Forms.DataTemplates
{
    public class TodaysTicketsTemplateSelector : ViewDataTemplateSelector
    {
        public TodaysTicketsTemplateSelector()
        {
            Register<ConfirmationShowtimeMiniViewModel, TicketForTodayItemView>();
            Register<ConcessionConfirmationMiniViewModel, TodaysSIATView>();
        }
    }
}
