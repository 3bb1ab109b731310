using System;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    /// <summary>
    /// The notice for a movie's first attribute (for example a photosensitivity warning). Opened
    /// from MovieInfoItemTemplate (MovieViewModel) and MovieDetailInfoView (MovieDetailInfoViewModel);
    /// the caller sets the view model as BindingContext. The XAML has no x:DataType because both
    /// view models are used; each exposes MovieAttributeTitle, MovieAttributeDescription and
    /// MovieAttributeImageUrl.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MoviePhotosensitivityNoticePopupPage : Rg.Plugins.Popup.Pages.PopupPage
    {
        public MoviePhotosensitivityNoticePopupPage()
        {
            InitializeComponent();
        }

        private async void OnCloseButtonClicked(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PopAsync(true);
        }
    }
}
