using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    /// <summary>
    /// Confirms an upgraded or reactivated membership; base type and view model come from the
    /// XAML root.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SubscriptionsChangeMembershipConfirmationPage
    {
        public SubscriptionsChangeMembershipConfirmationPage()
        {
            InitializeComponent();
        }
    }
}
