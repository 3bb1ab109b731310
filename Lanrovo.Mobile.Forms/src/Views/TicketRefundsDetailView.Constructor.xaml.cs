/*
 * Builds the ticket refunds detail view by loading its XAML-defined layout when an instance is
 * created.
 */
using Lanrovo.Framework.Utilities;
using Lanrovo.Mobile.Common;
using Lanrovo.Mobile.Forms.Controls;
using Lanrovo.Mobile.Forms.Utilities;
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class TicketRefundsDetailView : TalvabexContentView
    {
        public TicketRefundsDetailView()
        {
            // Loads the view's XAML markup, so controls declared there are only usable after this
            // call returns.
            InitializeComponent();
        }
    }
}
