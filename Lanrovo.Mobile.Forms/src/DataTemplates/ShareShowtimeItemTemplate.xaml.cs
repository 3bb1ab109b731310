/*
 * Defines a StackLayout whose child views are built from its XAML markup, which is compiled ahead
 * of time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.DataTemplates
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ShareShowtimeItemTemplate : StackLayout
	{
		public ShareShowtimeItemTemplate()
		{
			// Loads the XAML-defined children; without this call the layout stays empty.
			InitializeComponent();
		}
	}
}
