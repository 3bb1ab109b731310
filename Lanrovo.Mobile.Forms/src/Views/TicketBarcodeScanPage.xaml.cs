/*
 * Shows tickets in a carousel, clips the main grid to a notched outline sized from the carousel,
 * and shows the left and right arrows only where there is a ticket to move to. Once the view model
 * is set, the page listens to its property changes: index and scrolling changes update the arrows,
 * a reset rebinds the carousel, and leaving the busy state grows the carousel's height. Arrow taps
 * change the view model's ScrollToIndex rather than the carousel itself. Stop removes both event
 * handlers, so it must run while ViewModel is still set.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.Utilities;
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace Lanrovo.Mobile.Forms.Views
{
    public partial class TicketBarcodeScanPage : TalvabexContentPage<TicketBarcodeScanViewModel>
    {
        public TicketBarcodeScanPage(IDeviceBrightnessService deviceBrightnessService) : base(deviceBrightnessService)
        {
            InitializeComponent();

            this.carouselTickets.SizeChanged += CarouselTickets_SizeChanged;
        }

        private void CarouselTickets_SizeChanged(object sender, EventArgs e)
        {
            // The clip is rebuilt on every size change, so the outline always matches the
            // carousel's current width and height.
            var clipGeometry = TalvabexGeometryHelper.CreateNotchedPath(this.carouselTickets.Width, this.carouselTickets.Height);
            this.MainGrid.Clip = null;
            this.MainGrid.Clip = clipGeometry;
        }


        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();

            // Subscribing here rather than in the constructor is needed because ViewModel is not
            // available until it has been set.
            ViewModel.PropertyChanged += this.ViewModel_PropertyChanged;
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(ViewModel.ScrollToIndex):
                case nameof(ViewModel.AllowScrolling):
                    {
                        ToggleNavVisibility();

                        break;
                    }

                case nameof(ViewModel.ResetSource):
                    {
                        // Clearing ItemsSource before assigning Tickets makes the carousel rebind
                        // even when Tickets is the same collection instance, since assigning an
                        // unchanged value raises no change.
                        if (ViewModel.ResetSource)
                            MainThread.BeginInvokeOnMainThread(() =>
                            {
                                this.carouselTickets.ItemsSource = null;
                                this.carouselTickets.ItemsSource = ViewModel.Tickets;

                                // The index is reapplied after rebinding because the rebind can
                                // leave the carousel at a different position.
                                this.carouselTickets.SelectedIndex = ViewModel.ScrollToIndex;
                            });

                        break;
                    }

                case nameof(ViewModel.IsBusy):
                    {
                        // Only the change to not busy adjusts the height; becoming busy does
                        // nothing.
                        if (!ViewModel.IsBusy)
                        {
                            var padding = SizingHelper.QRCodeScanPadding(this.carouselTickets.Height);
                            // The padding is what the measured height lacks, so the height comes
                            // to the same value each time IsBusy turns false.
                            this.carouselTickets.HeightRequest = this.carouselTickets.Height + padding;
                        }

                        break;
                    }
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            ToggleNavVisibility();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // ViewModel may still be null if the page disappears before it was set; brightness is
            // restored only when the user did not close the page.
            if (ViewModel != null && !ViewModel.ClosedByUser)
            {
                this.DeviceBrightnessService?.RestoreBrightness();
            }
        }

        public override void Stop()
        {
            base.Stop();

            ViewModel.PropertyChanged -= this.ViewModel_PropertyChanged;
            this.carouselTickets.SizeChanged -= this.CarouselTickets_SizeChanged;
        }

        private void RightTapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            try
            {
                // Arrow visibility gates the step; the change to ScrollToIndex then reaches
                // ViewModel_PropertyChanged, which refreshes the arrows.
                if (this.rightNav.IsVisible && ViewModel.ScrollToIndex <= ViewModel.Tickets.Count - 1)
                    ViewModel.ScrollToIndex++;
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
                if (this.leftNav.IsVisible && ViewModel.ScrollToIndex > 0)
                    ViewModel.ScrollToIndex--;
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
                // With zero or one ticket there is nowhere to move, so both arrows stay hidden.
                if (ViewModel.Tickets.Count <= 1)
                {
                    this.rightNav.IsVisible = false;
                    this.leftNav.IsVisible = false;

                    return;
                }

                // For example, with three tickets and SelectedIndex 2, the right arrow is hidden
                // and the left one shown.
                this.rightNav.IsVisible = this.carouselTickets.SelectedIndex == ViewModel.Tickets.Count - 1 ? false : true;
                this.leftNav.IsVisible = this.carouselTickets.SelectedIndex == 0 ? false : true;
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
        }
    }
}
