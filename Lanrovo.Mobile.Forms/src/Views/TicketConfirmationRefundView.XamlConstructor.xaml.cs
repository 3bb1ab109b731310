/*
 * Builds a XAML-backed content view whose layout comes from the referenced XAML file.
 */
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlFilePath("Views/BuyTickets/TicketConfirmationRefundView.xaml")]
    public partial class TicketConfirmationRefundView : TalvabexContentView
    {
        public TicketConfirmationRefundView()
        {
            // Loads the XAML layout, so named elements exist only after this call.
            InitializeComponent();
        }
    }
}
