/*
 * Page bound to OfflineTroubleshootingViewModel through its generic base; the constructor only
 * builds the XAML layout.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class OfflineTroubleshootingPage : TalvabexContentPage<OfflineTroubleshootingViewModel>
    {
        public OfflineTroubleshootingPage()
        {
            // Builds the controls declared in the paired XAML; without it the page stays empty.
            InitializeComponent();
        }
    }
}
