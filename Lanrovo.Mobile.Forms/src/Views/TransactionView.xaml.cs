/*
 * Code-behind for a compiled XAML view whose generic base takes TransactionViewModel as its type
 * argument.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TransactionView : TalvabexContentView<TransactionViewModel>
    {
        public TransactionView()
        {
            // Builds the elements declared in the view's XAML.
            InitializeComponent();
        }
    }
}
