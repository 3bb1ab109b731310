/*
 * Declares a XAML-compiled page typed to MFAManageDevicesViewModel through its generic base class;
 * its constructor only loads the markup.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MFAManageDevicesPage : TalvabexContentPage<MFAManageDevicesViewModel>
    {
        public MFAManageDevicesPage()
        {
            // Builds the controls declared in the page's XAML, so they exist before anything uses
            // them.
            InitializeComponent();
        }
    }
}
