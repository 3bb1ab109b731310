/*
 * Declares a rewards history page typed to its view model, and a template selector that pairs the
 * points and credit tab view models with their tab views.
 */
using Lanrovo.Mobile.Forms.DataTemplates;
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class MovieRewardsHistoryPage : TalvabexContentPage<MovieRewardsHistoryViewModel>
    {
        public MovieRewardsHistoryPage()
        {
            // Loads the page's XAML-defined layout.
            InitializeComponent();
        }
    }

    public class MovieRewardsHistoryPageTemplateSelector : ViewDataTemplateSelector
    {
        public MovieRewardsHistoryPageTemplateSelector()
        {
            // Each Register call pairs a view model type with a view type.
            Register<MovieRewardsHistoryPointsViewModel, MovieRewardsHistoryPointsTabView>();
            Register<MovieRewardsHistoryCreditViewModel, MovieRewardsHistoryCreditTabView>();
        }
    }
}
