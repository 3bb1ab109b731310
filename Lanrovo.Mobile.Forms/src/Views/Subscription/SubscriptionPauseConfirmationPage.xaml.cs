/*
 * Page class whose generic base is bound to SubscriptionPauseConfirmationViewModel; it adds only
 * the XAML loading.
 */
using Lanrovo.Mobile.Forms.ViewModels;

namespace Lanrovo.Mobile.Forms.Views.Subscription
{
    public partial class SubscriptionPauseConfirmationPage : TalvabexContentPage<SubscriptionPauseConfirmationViewModel>
    {
        public SubscriptionPauseConfirmationPage()
        {
            // Builds the controls declared in the paired XAML; without this call the page shows
            // nothing.
            this.InitializeComponent();
        }
    }
}
