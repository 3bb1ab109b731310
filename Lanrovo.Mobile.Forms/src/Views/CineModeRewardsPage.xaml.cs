/*
 * Shows either the rewards list or a no-rewards label, chosen by the view model's empty-list flag.
 * That choice is made when a view model is attached and rewards are already showing, and again
 * each time IsBusy is reported false. Tapping an item runs the ShowReward command and clears the
 * selection.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    /// <summary>
    /// CineMode rewards page.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CineModeRewardsPage : TalvabexContentPage<CineModeRewardsViewModel>
    {
        #region Constructor
        public CineModeRewardsPage()
        {
            InitializeComponent();
        }
        #endregion

        #region ContentPage
        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();

            // Stop removes this handler, so the view model stops calling back into the page.
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;

            if (ViewModel.ShowingCineModeRewards)
            {
                ShowLayouts();
            }
        }

        public override void Stop()
        {
            base.Stop();
            ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
        }
        #endregion

        #region Event Handlers
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only IsBusy changes that end with false trigger a refresh; other property changes
            // are ignored.
            if (e.PropertyName == nameof(ViewModel.IsBusy) && !ViewModel.IsBusy)
            {
                ShowLayouts();
            }
        }

        void Handle_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Setting SelectedItem to null raises this event again with null, which this check
            // skips; clearing it also lets the same row be tapped again.
            if (e.SelectedItem != null)
            {
                ViewModel.ShowReward.Execute(e.SelectedItem);
                //Deselect
                RewardsListView.SelectedItem = null;
            }
        }
        #endregion

        #region Internal Methods
        private void ShowLayouts()
        {
            // The two flags are always opposite, so exactly one of the list or the label is
            // visible.
            RewardsListView.IsVisible = !ViewModel.ShowEmptyList;
            NoRewardsFoundLabel.IsVisible = ViewModel.ShowEmptyList;
        }
        #endregion
    }
}
