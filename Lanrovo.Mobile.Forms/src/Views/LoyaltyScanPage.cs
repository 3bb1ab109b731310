/*
 * Code-behind for a page that shows a carousel of items with left and right arrow controls. The
 * constructor subscribes to the carousel's size changes, and OnViewModelSet subscribes to the view
 * model's property changes. Stop removes both subscriptions. Each arrow tap moves
 * ViewModel.ScrollToIndex by one, and the resulting change notification calls ToggleNavVisibility,
 * which shows or hides each arrow based on the selected index. When IsBusy turns false, the
 * carousel's height request is raised by a computed padding.
 */
using System;

using Xamarin.Forms;
using System.Linq;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.Utilities;
using Lanrovo.Mobile.Forms.DataTemplates;
using Lanrovo.Mobile.Forms.ViewModels;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class LoyaltyScanPage : TalvabexContentPage<LoyaltyScanViewModel>
    {
        private readonly object _qrCodeImageLock = new object();

        public LoyaltyScanPage(IDeviceBrightnessService deviceBrightnessService) : base(deviceBrightnessService)
        {
            InitializeComponent();

            SetScreenMaxBrightness = true;
            // Sets the cut northern corners on the notched card's item layout that contains the qr code image
            carouselItems.SizeChanged += CarouselItems_SizeChanged;
        }

        private void CarouselItems_SizeChanged(object sender, EventArgs e)
        {
            var pathGeometry = TalvabexGeometryHelper.CreateNotchedPath(carouselItems.Width, carouselItems.Height);
            // Clip is set to null before the new path is assigned, so each assignment is a change
            // from null rather than from the previous path.
            MainGrid.Clip = null;
            MainGrid.Clip = pathGeometry;
        }

        public override void Stop()
        {
            base.Stop();
            // The handler is removed here and added in OnViewModelSet. Removing a handler that was
            // never attached does nothing.
            ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
            carouselItems.SizeChanged -= CarouselItems_SizeChanged;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
        }

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();

            // This is paired with the removal in Stop. If the view model is set again without Stop
            // running, the handler is attached twice and runs twice for each change.
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
        }

        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch(e.PropertyName)
            {
                case nameof(LoyaltyScanViewModel.ScrollToIndex):
                    // A tap changes ScrollToIndex, so the arrows are recomputed on every step.
                    ToggleNavVisibility();
                    break;
                case nameof(LoyaltyScanViewModel.IsBusy):

                    if (!ViewModel.IsBusy)
                    {
                        var padding = SizingHelper.QRCodeScanPadding(carouselItems.Height);
                        // The padding is what the current height lacks, so the height comes to the
                        // same value each time IsBusy turns false.
                        carouselItems.HeightRequest = carouselItems.Height + padding; // because returning from scan view, height is shorter than expected
                    }
                    break;
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // The arrows are also computed each time the page appears, before any scroll happens.
            ToggleNavVisibility();
        }

        private void RightTapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            try
            {
                // A tap does nothing while its arrow is hidden. Hiding the right arrow on the last
                // index stops the index from stepping past the end.
                if (rightNav.IsVisible)
                {
                    ViewModel.ScrollToIndex++;
                }
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
        }

        private void LeftTapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            try
            {
                if (leftNav.IsVisible)
                {
                    ViewModel.ScrollToIndex--;
                }
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
        }

        private void ToggleNavVisibility()
        {
            try
            {
                // With one item, both arrows are hidden and the index checks below are skipped.
                if (carouselItems.ItemsCount == 1)
                {
                    rightNav.IsVisible = false;
                    leftNav.IsVisible = false;
                    return;
                }

                // Example with 3 items: at index 0, only the right arrow shows; at index 1, both
                // show; at index 2, only the left arrow shows.
                var selectedIndex = carouselItems.SelectedIndex;
                rightNav.IsVisible = selectedIndex != ViewModel.Items.Count - 1;
                leftNav.IsVisible = selectedIndex != 0;
            }
            catch(Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
        }
    }
}
