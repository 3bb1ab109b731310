/*
 * Code-behind for a XAML content view compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class BuyTicketsEventInfo : ContentView
	{
		public BuyTicketsEventInfo()
		{
			// Builds the controls declared in XAML; named elements stay null until then.
			InitializeComponent();
		}
	}
}
