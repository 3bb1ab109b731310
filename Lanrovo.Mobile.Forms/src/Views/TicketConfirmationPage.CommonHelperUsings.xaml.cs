using Lanrovo.Mobile.Common.Components;
using Lanrovo.Mobile.Common.Forms.Helpers;
using Lanrovo.Mobile.Forms.ViewModels;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class TicketConfirmationPage : TalvabexContentPage<BuyTicketsConfirmationViewModel>
    {
    }
}
