/*
 * Code-behind for a Xamarin.Forms view whose generic base takes TicketMiniTransactionViewModel as
 * its type argument.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class TicketTransactionView : TalvabexContentView<TicketMiniTransactionViewModel>
    {
        public TicketTransactionView()
        {
            // Builds the XAML-declared layout; named elements are unavailable before this call
            // returns.
            InitializeComponent();
        }
    }
}
