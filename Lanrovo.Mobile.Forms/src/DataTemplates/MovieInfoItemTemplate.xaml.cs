/*
 * Sizes a movie list cell's still image to the screen width minus 40 at a 1.78 width-to-height
 * ratio, sets its placeholders, and positions the poster over the still's bottom edge. A tap opens
 * a photosensitivity notice popup bound to the cell's MovieViewModel, only while no popup is
 * shown.
 */
using System;
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Mobile.Forms.Views;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.DataTemplates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MovieInfoItemTemplate : ViewCell
    {
        public MovieInfoItemTemplate()
        {
            InitializeComponent();

            var screenWidth = App.Current.ScreenWidth - 40;

            MovieStillImage.WidthRequest = screenWidth;
            // For example, a screen width of 400 gives a width of 360 and a height of about 202.2.
            MovieStillImage.HeightRequest = screenWidth / 1.78;
            
            MovieStillImage.ErrorPlaceholder = (ImageSource)App.Current.NamedResources.movieStillPlaceholder;

            MovieStillImage.LoadingPlaceholder = (ImageSource)App.Current.NamedResources.movieStillPlaceholder;

            PosterImage.ErrorPlaceholder = PosterImage.LoadingPlaceholder = (ImageSource)App.Current.NamedResources.posterPlaceholder;
            
            // The top margin is the still's height minus half the poster's height, which centres
            // the poster vertically on the still's bottom edge; it uses the poster height left by
            // InitializeComponent.
            var posterImageBottomPosition = MovieStillImage.HeightRequest - PosterImage.HeightRequest / 2;

            PosterImage.Margin = new Thickness(15, posterImageBottomPosition, 0, 30);
        }

        private async void TapGestureRecognizer_OnTapped(object sender, EventArgs e)
        {
            if (BindingContext is MovieViewModel viewModel)
            {
                var popupPage = new MoviePhotosensitivityNoticePopupPage()
                {
                    BindingContext = viewModel
                };
                // Skips the push while any popup is open, so repeated taps do not stack notices.
                if (PopupNavigation.Instance.PopupStack.Count == 0)
                {
                    await PopupNavigation.Instance.PushAsync(popupPage);
                }
            }
        }
    }
}
