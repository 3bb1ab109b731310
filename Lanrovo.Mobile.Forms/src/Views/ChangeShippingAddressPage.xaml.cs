/*
 * A Xamarin.Forms page typed to ChangeShippingAddressViewModel; its constructor only loads the
 * XAML-defined layout.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class ChangeShippingAddressPage : TalvabexEntryPage<ChangeShippingAddressViewModel>
    {
        public ChangeShippingAddressPage()
        {
            InitializeComponent();
        }
    }
}
