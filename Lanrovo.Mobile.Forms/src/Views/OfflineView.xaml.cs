/*
 * Content view that shows offline-state UI from XAML, bound to a view model supplied through
 * SetVM.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace Lanrovo.Mobile.Forms.Views
{
	public partial class OfflineView : ContentView
	{
		OfflineViewModel VM;

		public OfflineView()
		{
			InitializeComponent();
		}
		public void SetVM(OfflineViewModel vm)
        {
			VM = vm;
			// Assigning BindingContext points this view's XAML bindings at the supplied view
			// model.
			BindingContext = VM;
		}
	}
}
