/*
 * ViewCell code-behind whose layout comes from its paired XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.DataTemplates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SeperatorItemTemplate : ViewCell
	{
		public SeperatorItemTemplate ()
		{
			// Builds the XAML-declared children; without this call the cell is empty.
			InitializeComponent ();

		}
	}
}
