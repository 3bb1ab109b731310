/*
 * Xamarin.Forms page whose base class is parameterized with LoyaltyLinkViewModel; its layout is
 * declared in XAML.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class LoyaltyLinkPage : TalvabexContentPage<LoyaltyLinkViewModel>
    {
        public LoyaltyLinkPage()
        {
            // Builds the XAML-declared controls, so they exist only after this call.
            InitializeComponent();
        }
    }
}
