/*
 * Loads the XAML view, then makes its content tall with the indicator pinned to the top.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.DataTemplates
{
	public partial class LoadingIndicatorViewTemplate : ContentView
	{
		public LoadingIndicatorViewTemplate()
		{
			InitializeComponent();
			// Must follow InitializeComponent, which sets Content and indicator from the XAML.
			Content.HeightRequest = 1000;
			indicator.VerticalOptions = LayoutOptions.Start;
		}
	}
}
