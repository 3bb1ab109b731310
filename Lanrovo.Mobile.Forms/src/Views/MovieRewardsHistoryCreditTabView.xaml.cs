/*
 * Applies the app's current named colors and button style to a credit-history tab view's list,
 * load-more button and activity indicator whenever a theme is applied.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FFImageLoading.Forms;

using Lanrovo.Mobile.Common;
using Lanrovo.Mobile.Forms.ViewModels;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MovieRewardsHistoryCreditTabView : TalvabexContentView<MovieRewardsHistoryCreditViewModel>
    {
        public MovieRewardsHistoryCreditTabView()
        {
            // Builds the XAML layout and fills the named control fields that ApplyTheme writes to.
            InitializeComponent();
        }

        public override void ApplyTheme(AppTheme theme)
        {
            // Base theming runs first, so the assignments below take effect last on these three
            // controls.
            base.ApplyTheme(theme);

            // Values come from App.Current.NamedResources, not from the theme argument.
            listViewCreditHistory.BackgroundColor = App.Current.NamedResources.backgroundColor;
            creditsButtonLoadMore.Style = App.Current.NamedResources.primaryButtonStyle;
            creditsActivityIndicator.Color = App.Current.NamedResources.indicatorColor;
        }
    }
}
