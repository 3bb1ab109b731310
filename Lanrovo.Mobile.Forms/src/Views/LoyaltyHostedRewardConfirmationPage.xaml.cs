/*
 * Xamarin.Forms page that pairs its compiled XAML layout with LoyaltyHostedRewardConfimViewModel
 * through the generic TalvabexContentPage base.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using FFImageLoading.Svg.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class LoyaltyHostedRewardConfirmationPage : TalvabexContentPage<LoyaltyHostedRewardConfimViewModel>
    {

        public LoyaltyHostedRewardConfirmationPage()
        {
            // Builds the controls declared in the XAML; any named element is unset until this
            // runs.
            InitializeComponent();
        }
    }
}
