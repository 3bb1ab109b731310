/*
 * Code-behind for a XAML resource dictionary, filled when constructed.
 */
#nullable enable

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Theming
{
	public partial class DarkTheme : ResourceDictionary
	{
		public DarkTheme()
		{
			// Loads the paired XAML resources; without this the dictionary stays empty.
			InitializeComponent();
		}
	}
}
