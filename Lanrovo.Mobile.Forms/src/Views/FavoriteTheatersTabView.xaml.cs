/*
 * XAML-compiled tab view whose ScrollToTop, from the ITalvabexScrollableView interface, animates
 * its ScrollView back to the origin.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.CommunityToolkit.UI.Views;


namespace Lanrovo.Mobile.Forms.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class FavoriteTheatersTabView : ContentView, ITalvabexScrollableView
    {
		public FavoriteTheatersTabView()
		{
			InitializeComponent();
		}

        public void ScrollToTop()
        {
            // Returns without waiting for the animated scroll to finish.
            this.ScrollView.ScrollToAsync(0, 0, true);
        }
    }
}
