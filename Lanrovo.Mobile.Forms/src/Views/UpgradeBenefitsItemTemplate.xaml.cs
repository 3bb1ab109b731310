using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    /// <summary>
    /// Rewards card offering an upgrade, bound to an UpgradeBenefitsViewModel: the programs'
    /// benefit lists and the Upgrade button of the shared SubscriptionsMainViewModel.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UpgradeBenefitsItemTemplate : StackLayout
    {
        public UpgradeBenefitsItemTemplate()
        {
            InitializeComponent();
        }
    }
}
