/*
 * Builds a movie tile whose poster and inner elements are sized from a third of the screen width,
 * shows a shared placeholder while the poster loads or fails, and exposes the poster and title
 * controls to other code.
 */
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MovieItemView : ContentView
    {
        public MovieItemView()
        {
            InitializeComponent();
            TitleLabel.AutomationId = "MoviePoster";
            CalcuatePosterSizes();
            MoviePoster.LoadingPlaceholder = App.Current.NamedResources.posterPlaceholder;
            MoviePoster.ErrorPlaceholder = App.Current.NamedResources.posterPlaceholder;
        }

        private void CalcuatePosterSizes()
        {
            // For example, a screen width of 390 gives 390 / 3 - 30 = 100, so the poster is 100
            // wide and 150 tall.
            var imageSize = (App.Current.ScreenWidth / 3) - 30;

            movieInfoGrid.WidthRequest = imageSize;

            MoviePoster.WidthRequest = imageSize;
            MoviePoster.HeightRequest = imageSize * 1.5;
            // Decodes the poster at its displayed width instead of its full size.
            MoviePoster.DownsampleWidth = imageSize;

            VRImage.WidthRequest = imageSize - 37;

            AdvancedTickets.HeightRequest = imageSize * 0.24;

            TitleLabel.WidthRequest = imageSize - 5;
        }

        public FFImageLoading.Forms.CachedImage MoviePosterImage { get => MoviePoster; }
        public Lanrovo.Mobile.Forms.CustomElements.MultiLineLabel MovieTitleLabel { get => TitleLabel; }
    }
}
