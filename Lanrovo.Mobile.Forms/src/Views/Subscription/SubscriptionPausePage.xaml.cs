/*
 * Code-behind for a compiled XAML page; it adds no logic, so behaviour comes from its markup and
 * its base page typed with SubscriptionPauseViewModel.
 */
using Lanrovo.Mobile.Forms.Effects;
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views.Subscription
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SubscriptionPausePage : TalvabexContentPage<SubscriptionPauseViewModel>
    {
        public SubscriptionPausePage()
        {
            // Builds the controls declared in the XAML; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
