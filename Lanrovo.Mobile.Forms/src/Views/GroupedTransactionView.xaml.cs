using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    /// <summary>
    /// A date header and the orders placed for that date, in the orders list.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GroupedTransactionView : TalvabexContentView<GroupedTransactionsViewModel>
    {
        public GroupedTransactionView()
        {
            InitializeComponent();
        }
    }
}
