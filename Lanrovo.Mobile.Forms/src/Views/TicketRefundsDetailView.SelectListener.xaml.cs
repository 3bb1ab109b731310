/*
 * Adds a collection-selection handler to the partial view class, and its empty body means any
 * selection reaching it causes no action.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TicketRefundsDetailView : TalvabexContentView
	{
        /// <summary>
        /// Neither sender nor the selection arguments are read.
        /// </summary>
        private void TalvabexRefundTicketSectionDetails_CollectionSelectListener(object sender, Lanrovo.Mobile.Forms.Resources.CollectionSelectMethodArgs<object> e)
        {
            
        }
    }
}
