/*
 * Lays out a rewards points summary whose arrow image and grid columns follow the view model's
 * flags. When a view model is set and already initialized, and on each expand toggle, it caches
 * the model and rearranges the pending and expiring points labels. The toggle also swaps the arrow
 * between the collapse and expand images.
 */
using System;
using Lanrovo.Mobile.Forms.CustomElements;
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MovieRewardsHistoryPointsSummaryView : TalvabexContentView<MovieRewardsHistoryPointsViewModel>
    {
        /// <summary>
        /// Stays null until an initialized model is set or the first toggle picks up the current
        /// ViewModel.
        /// </summary>
        private MovieRewardsHistoryPointsViewModel _vm;

        public MovieRewardsHistoryPointsSummaryView()
        {
            InitializeComponent();

            // Starts with the expand arrow until the first toggle changes it.
            ExpandedRewardsImage.Source = App.Current.NamedResources.expandImage;
        }

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();

            // Update the columns on the Pending Points and Expiring Points Labels only if ViewModel has been initialized
            if (ViewModel != null && ViewModel.IsInitialized)
            {
                _vm = ViewModel;
                UpdatePendingPointsColumns();
            }
        }

        protected void OnExpandToggle(object sender, EventArgs e)
        {
            // Falls back to the current ViewModel so a toggle before initialization still works.
            if (_vm == null)
                _vm = ViewModel;
            if (_vm != null)
            {
                // Update the columns on the Pending Points and Expiring Points Labels
                UpdatePendingPointsColumns();

                // Toggle the Arrow Image 
                ExpandedRewardsImage.Source = _vm.ShowPointsInformationPanel
                    ? App.Current.NamedResources.collapseImage
                    : App.Current.NamedResources.expandImage;
            }
        }

        /// <summary>
        /// Callers ensure _vm is non-null. When only one of pending or expiring points shows, its
        /// label and message move to column 0 and span two columns. When both or neither show,
        /// nothing changes.
        /// </summary>
        private void UpdatePendingPointsColumns()
        {
            // Update the Columns of the Grid
            if (_vm.ShowPendingPoints && !_vm.ShowExpiringPoints)
            {
                Grid.SetColumn(lblPendingPoints, 0);
                Grid.SetColumnSpan(lblPendingPoints, 2);
                Grid.SetColumn(lblPendingPointsMessage, 0); 
                Grid.SetColumnSpan(lblPendingPointsMessage, 2); 
            }

            if (!_vm.ShowPendingPoints && _vm.ShowExpiringPoints)
            {
                Grid.SetColumn(lblExpiringPoints, 0); // First Column
                Grid.SetColumnSpan(lblExpiringPoints, 2);
                Grid.SetColumn(lblExpiringPointsMessage, 0);
                Grid.SetColumnSpan(lblExpiringPointsMessage, 2); 
            }
        }
    }
}
