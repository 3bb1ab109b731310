/*
 * XAML-backed content view whose constructor only builds the layout compiled from its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MovieRewardsMYMLauncherView : ContentView
	{
		public MovieRewardsMYMLauncherView ()
		{
			InitializeComponent ();
		}
	}
}
