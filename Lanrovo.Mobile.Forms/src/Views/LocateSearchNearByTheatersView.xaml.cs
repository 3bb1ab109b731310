using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    /// <summary>
    /// "Find theatres near you": a ZIP code search and a device-location search, then the nearby
    /// theatres found. Used as a home and movie-detail section and in the Nearby tab.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LocateSearchNearByTheatersView : TalvabexContentView<LocateSearchTheatersViewModel>
    {
        public LocateSearchNearByTheatersView()
        {
            InitializeComponent();
        }
    }
}
