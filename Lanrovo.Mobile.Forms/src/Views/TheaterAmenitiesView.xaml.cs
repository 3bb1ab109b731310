/*
 * Code-behind for a view typed to TheaterAmenitiesViewModel, with its layout declared in XAML.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
	public partial class TheaterAmenitiesView : TalvabexContentView<TheaterAmenitiesViewModel>
	{
		public TheaterAmenitiesView ()
		{
			// Builds the XAML-declared controls; without this call the view shows nothing.
			InitializeComponent ();
		}
	}
}
