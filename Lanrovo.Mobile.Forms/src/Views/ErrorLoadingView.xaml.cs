/*
 * Code-behind for a XAML-declared view; its constructor only loads the markup-defined layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
	public partial class ErrorLoadingView : TalvabexContentView
	{
		public ErrorLoadingView()
		{
			InitializeComponent();
		}
	}
}
