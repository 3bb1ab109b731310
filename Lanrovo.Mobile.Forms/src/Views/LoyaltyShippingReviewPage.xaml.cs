/*
 * Page for LoyaltyShippingReviewViewModel whose constructor only loads the page's XAML.
 */
using Lanrovo.Mobile.Forms.ViewModels;


using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class LoyaltyShippingReviewPage : TalvabexContentPage<LoyaltyShippingReviewViewModel>
    {
        public LoyaltyShippingReviewPage()
        {
            // Builds the XAML-declared controls, which stay null until this call runs.
            InitializeComponent();
        }
    }
}
