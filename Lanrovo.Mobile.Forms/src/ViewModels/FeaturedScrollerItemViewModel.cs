/*
 * Exposes one featured movie's promo image, title, text and button caption to a scroller item.
 * Each value is read directly from the BasicMovie passed to the constructor, so that argument must
 * not be null. The call-to-action command opens the movie details page for that movie, using the
 * app's currently selected theater and date.
 */
using Autofac;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class FeaturedScrollerItemViewModel : TalvabexViewModel
    {
        public string FeaturedItemImageUrl => _featuredItem.PromoImage;

#pragma warning disable IDE1006 // Naming Styles
        public string FeaturedItemTitle => _featuredItem.Title;

        private BasicMovie _featuredItem;
#pragma warning restore IDE1006 // Naming Styles

        public string FeaturedItemText => _featuredItem.PromoText;
        public ICommand CallToActionCommand { get; protected set; }
        public string CTAText => _featuredItem.CTAButtonText;

        public FeaturedScrollerItemViewModel(ILifetimeScope scope, BasicMovie featuredItem) : base(scope)
        {
            _featuredItem = featuredItem;
            CallToActionCommand = SetupAsyncCommand(CallToActionHandler);
        }

        private async Task CallToActionHandler()
        {
            // A blank caption disables the action, so with "" or "  " a tap does nothing.
            if (!string.IsNullOrWhiteSpace(CTAText))
                await OpenMovieDetailsPage();
        }

        private async Task OpenMovieDetailsPage()
        {
            var p = new MovieDetailViewModel.Parameters()
            {
                LanrovoId = _featuredItem.LanrovoId,
                Theater = MobileApp.Instance.SelectedTheater,
                SelectedDate = MobileApp.Instance.SelectedDate
            };

            await this.Navigate<MovieDetailViewModel, MovieDetailViewModel.Parameters>(p);
        }
    }
}
