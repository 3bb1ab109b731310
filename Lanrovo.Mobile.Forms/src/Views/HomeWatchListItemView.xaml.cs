/*
 * Code-behind for a Xamarin.Forms view typed to HomeWatchListItemViewModel; its layout comes from
 * XAML.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace Lanrovo.Mobile.Forms.Views
{
    public partial class HomeWatchListItemView : TalvabexContentView<HomeWatchListItemViewModel>
    {
        public HomeWatchListItemView()
        {
            // Builds the elements declared in the XAML; they are unset until this runs.
            InitializeComponent();
        }
    }
}
