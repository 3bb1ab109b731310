/*
 * Popup page, built on the Rg.Plugins.Popup library, whose content is declared in XAML that is
 * compiled at build time.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;

namespace Lanrovo.Mobile.Forms.Views.Subscription
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WelcomeToMovieClubPlatinumPopUpPage : PopupPage
    {
        public WelcomeToMovieClubPlatinumPopUpPage()
        {
            // Builds the controls declared in the XAML; named elements stay unset until this call
            // runs.
            InitializeComponent();
        }
    }
}
