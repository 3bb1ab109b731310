/*
 * Code-behind for a XAML content view that shows discount ticket information; it only loads its
 * compiled layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BuyTicketsDiscountTicketInfo : ContentView
    {
        public BuyTicketsDiscountTicketInfo()
        {
            InitializeComponent();
        }
    }
}
