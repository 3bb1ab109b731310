namespace Lanrovo.Mobile.Forms.Views
{
    [Xamarin.Forms.Xaml.XamlFilePath("Views/BuyTickets/TicketRefundsDetailView.xaml")]
    public partial class TicketRefundsDetailView : Lanrovo.Mobile.Forms.Views.TalvabexContentView
    {
    }
}
