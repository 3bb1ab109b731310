/*
 * Shows one theater amenity and opens its details in a popup. When the binding context becomes an
 * amenity view model with a non-blank large photo URL, that URL becomes the image source. A tap
 * pushes a popup page bound to the same view model, but only when no popup is open.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Mobile.Forms.Views.Common;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.DataTemplates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TheaterAmenityItemTemplate : ContentView
    {
        public TheaterAmenityItemTemplate()
        {
            InitializeComponent();

            this.BindingContextChanged += View_BindingContextChanged;
        }

        private void View_BindingContextChanged(object sender, EventArgs e)
        {
            var viewModel = this.BindingContext as TheaterAmenityViewModel;
            // A null, empty or blank URL leaves the previous image source in place.
            if (viewModel != null && !string.IsNullOrWhiteSpace(viewModel.LargePhotoUrl))
            {
                this.AmenityImage.Source = viewModel.LargePhotoUrl;
            }
        }

        private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            var viewModel = this.BindingContext as TheaterAmenityViewModel;
            if (viewModel != null)
            {
                TheaterAmenitiesPopupPage page = new TheaterAmenitiesPopupPage();
                page.BindingContext = viewModel;
                // Checking the popup stack keeps repeated taps from opening a second popup over an
                // open one.
                if (PopupNavigation.Instance.PopupStack.Count == 0)
                    await PopupNavigation.Instance.PushAsync(page);
            }
        }
    }
}
