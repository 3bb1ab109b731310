/*
 * Code-behind for a XAML-compiled content view with no added logic.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PromosLayoutPlaceHolderView : ContentView
	{
		public PromosLayoutPlaceHolderView()
		{
			// Builds the markup's visual tree; without it the view stays empty.
			InitializeComponent ();
		}
	}
}
