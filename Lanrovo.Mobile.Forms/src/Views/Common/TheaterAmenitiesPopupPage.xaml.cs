using System;
using Lanrovo.Mobile.Forms.ViewModels;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views.Common
{
    /// <summary>
    /// Details of one theater amenity. TheaterAmenityItemTemplate opens it with the amenity's
    /// TheaterAmenityViewModel as BindingContext.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TheaterAmenitiesPopupPage : Rg.Plugins.Popup.Pages.PopupPage
    {
        public TheaterAmenitiesPopupPage()
        {
            InitializeComponent();
        }

        private async void OnLearnMoreTapped(object sender, EventArgs e)
        {
            // The link is shown only when the amenity has an external URL.
            if (BindingContext is TheaterAmenityViewModel viewModel && viewModel.ShouldShowTheaterAmenityExternalUrl)
            {
                await PopupNavigation.Instance.PopAsync(true);
                await Browser.OpenAsync(viewModel.ExternalUrl, BrowserLaunchMode.SystemPreferred);
            }
        }

        private async void OnCloseButtonClicked(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PopAsync(true);
        }
    }
}
