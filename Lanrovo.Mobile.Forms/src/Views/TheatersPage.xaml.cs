/*
 * A theaters page that passes scroll-to-top requests to its tabbed view, plus a template selector
 * that pairs each theater tab view model with its view.
 */
using Lanrovo.Mobile.Forms.DataTemplates;
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class TheatersPage : TalvabexContentPage<TheatersViewModel>, ITalvabexScrollableView
    {
        public TheatersPage()
        {
            InitializeComponent();
        }

        public void ScrollToTop()
        {
            TabbedView.ScrollToTop();
        }
    }

    public class TheatersTemplateSelector : ViewDataTemplateSelector
    {
        public TheatersTemplateSelector()
        {
            // Each Register call links one view model type to the tab view shown for it.
            Register<FavoriteTheatersViewModel, FavoriteTheatersTabView>();
            Register<NearbyTheatersViewModel, NearbyTheatersTabView>();
        }
    }
}
