/*
 * Picks a ViewCell template for each movies-list item by its exact runtime type: loading
 * indicators, movie metadata entries and advance-sale messages.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;

namespace Lanrovo.Mobile.Forms.DataTemplates
{
    public class MoviesPageTemplateSelector : ViewCellDataTemplateSelector
    {
        public MoviesPageTemplateSelector()
        {
            RegisterAny<LoadingIndicatorViewModel, LoadingIndicatorTemplate>();
            RegisterAny<MovieMetaData, MovieItemTemplate>();
            RegisterAny<AdvanceSaleMessageViewModel, AdvanceSaleMessageTemplate>();
        }
    }
}
