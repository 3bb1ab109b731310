/*
 * Shows reward tier progress on a two-tab card. When a matching view model becomes the binding
 * context, the view shades the tabs and animates the arc control. A tap on either tab sets the
 * view model's SelectedTab and reruns that same setup.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MovieRewardsTierProgressView : TalvabexContentView<MovieRewardsTierProgressViewModel>
    {
        #region Constructors

        public MovieRewardsTierProgressView() => InitializeComponent();

        #endregion

        #region Overrides

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            ViewModel = BindingContext as MovieRewardsTierProgressViewModel;
            // Runs on every binding-context change; a null or non-matching context leaves
            // ViewModel null and skips SetupView.
            if (ViewModel != null)
                SetupView();
        }

        #endregion

        #region Private methdos
        private void SetupView()
        {
            ShadeTabs();

            // This runs on every setup, including each tab tap, so the arc animates again each
            // time a tab is chosen.
            ArcProgressControl.ProgressAllTo(ViewModel.PendingProgress, ViewModel.CurrentProgress, 1000, Easing.CubicInOut);
        }

        void Tab1_Tapped(object sender, System.EventArgs args)
        {
            // Set the selection before SetupView so ShadeTabs reads the new value.
            ViewModel.SelectedTab = 1;
            SetupView();
        }

        void Tab2_Tapped(object sender, System.EventArgs args)
        {
            ViewModel.SelectedTab = 2;
            SetupView();
        }

        void ShadeTabs()
        {
            // Any value other than 1, such as 0, shades tab 2 as the selected tab.
            if (ViewModel.SelectedTab == 1)
            {
                // Dynamic resources follow later changes to these resource keys: the selected tab
                // takes the card colour and the other takes the unselected colour.
                Tab1.SetDynamicResource(BackgroundColorProperty, "cardBackgroundColor");
                Tab2.SetDynamicResource(BackgroundColorProperty, "unSelectedTabColor");
            }
            else
            {
                Tab2.SetDynamicResource(BackgroundColorProperty, "cardBackgroundColor");
                Tab1.SetDynamicResource(BackgroundColorProperty, "unSelectedTabColor");
            }
        }
        #endregion

    }
}
