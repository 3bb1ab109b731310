/*
 * Xamarin.Forms ViewCell whose constructor only loads the layout defined in its paired XAML file.
 */
using Lanrovo.Framework.Enums;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Xamarin.Forms;
using Lanrovo.Mobile.Forms.CustomElements;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class TicketPurchaseCell : ViewCell
	{
		public TicketPurchaseCell ()
		{
			InitializeComponent ();
	    }
	}
}
