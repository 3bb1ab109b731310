/*
 * Builds the template selector for the movie details list by pairing each row view-model type with
 * the view that renders it. All pairs are registered in the constructor through the base class's
 * Register and RegisterAny helpers.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Mobile.Forms.Views;

namespace Lanrovo.Mobile.Forms.DataTemplates
{
    public class MovieDetailsTemplateSelector : ViewDataTemplateSelector
    {
        public MovieDetailsTemplateSelector()
        {
            Register<MovieDetailInfoViewModel, MovieDetailInfoView>();
            Register<PromosViewModel, PromosView>();
            Register<ShowDateSelectorViewModel, ShowDateSelectorView>();
            Register<BulletinViewModel, BulletinView>();
            Register<ShowtimesByPrintTypeViewModel, PrintTypeShowtimesItemView>();
            // Separator, loading-indicator and advance-sale rows use RegisterAny instead of
            // Register, so the base class handles these three pairs through its other registration
            // path.
            RegisterAny<ListSeperatorViewModel, SeperatorItemView>();
            RegisterAny<LoadingIndicatorViewModel, LoadingIndicatorViewTemplate>();
            Register<ShowtimeTheaterInfoViewModel, ShowtimeTheaterInfoTemplate>();
            RegisterAny<AdvanceSaleMessageViewModel, AdvanceSaleMessageView>();
            Register<MoviePreSaleMessageViewModel, MoviesPreSaleMessageView>();
            Register<LocateSearchTheatersViewModel, LocateSearchNearByTheatersView>();
            Register<MovieDetailsWatchListViewModel, MovieDetailWatchListView>();
        }
    }
}
