namespace Lanrovo.Mobile.Forms.Views
{
    public partial class TicketConfirmationRefundView : TalvabexContentView
    {
    }
}
