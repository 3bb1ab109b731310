/*
 * Page code-behind whose constructor only builds the XAML-declared layout, passing its view model
 * type to the generic base page.
 */
using Lanrovo.Mobile.Forms.ViewModels;

using Xamarin.Forms;
namespace Lanrovo.Mobile.Forms.Views
{
    public partial class StoreCreditRefundVerifyPage : TalvabexContentPage<StoreCreditRefundVerifyViewModel>
    {
        public StoreCreditRefundVerifyPage()
        {
            // Loads the XAML-declared elements, so they exist before anything touches the page.
            InitializeComponent();
        }
    }
}
