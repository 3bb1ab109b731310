/*
 * Builds the page, caps postal input at five characters and sets up entry scrolling.
 */
using Lanrovo.Mobile.Forms.ViewModels;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class LoyaltyShippingAddressPage : TalvabexEntryPage<LoyaltyShippingAddressViewModel>
    {
        public LoyaltyShippingAddressPage()
        {
            InitializeComponent();
            // Runs after InitializeComponent, which creates postalEntry from the page's markup.
            postalEntry.Entry.MaxLength = 5;
            SetupEntryScrolling(MainScroll, keyboardPadding: 10);
        }
    }
}
