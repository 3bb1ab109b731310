/*
 * Code-behind for a transaction view whose constructor only builds its XAML-declared layout.
 */
namespace Lanrovo.Mobile.Forms.Views
{
	public partial class SubscriptionTransactionView : TalvabexContentView<ViewModels.TransactionViewModel>
	{
		public SubscriptionTransactionView()
		{
			// Must run first, before any declared control is used.
			InitializeComponent();
		}
	}
}
