/*
 * Code-behind for a compiled XAML view whose base class takes HomeWatchListViewModel as its type
 * argument.
 */
using Lanrovo.Mobile.Forms.CustomElements;
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomeWatchListView : TalvabexContentView<HomeWatchListViewModel>
    {
        public HomeWatchListView()
        {
            // Builds the markup-defined layout; named elements stay unset until this runs.
            InitializeComponent();
        }
    }
}
