/*
 * Maps each row view model type shown on the theater home page to the cell or template that draws
 * it. The constructor registers every pair, so the mappings are ready as soon as the selector is
 * created.
 */
using Lanrovo.Mobile.Forms.DataTemplates;
using Lanrovo.Mobile.Forms.ViewModels;

namespace Lanrovo.Mobile.Forms.Views
{
    public class TheaterHomePageTemplateSelector : ViewCellDataTemplateSelector
    {
        public TheaterHomePageTemplateSelector()
        {
            // Spacer, separator and loading-indicator rows go through RegisterAny, while the
            // content rows use Register.
            RegisterAny<SpacerViewModel, SpacerViewCell>();
            Register<MovieViewModel, MovieInfoItemTemplate>();
            Register<ShowtimesByPrintTypeViewModel, PrintTypeShowtimesItemTemplate>();
            RegisterAny<ListSeperatorViewModel, SeperatorItemTemplate>();
            Register<MovieVRShowtimeViewModel, MovieVRItemTemplate>();
            RegisterAny<LoadingIndicatorViewModel, LoadingIndicatorTemplate>();
            Register<MovieShowtimeViewModel, MovieShowtimeView>();
            Register<MoviePreSaleMessageViewModel, MoviesPreSaleMessageViewCell>();
            Register<BxGyPromoViewModel, BxGyPromoView>();
        }
    }
}
