/*
 * Code-behind for a ContentView whose XAML is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MovieRewardsCurrentBenefitsView : ContentView
	{
		public MovieRewardsCurrentBenefitsView ()
		{
			// Builds the XAML-declared children; named elements stay null until this runs.
			InitializeComponent ();
		}
	}
}
