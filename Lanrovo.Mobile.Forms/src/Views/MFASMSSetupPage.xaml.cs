using Lanrovo.Mobile.Forms.ViewModels;

namespace Lanrovo.Mobile.Forms.Views
{
    /// <summary>
    /// Asks for the phone number two-step verification texts its codes to.
    /// </summary>
    public partial class MFASMSSetupPage : TalvabexEntryPage<MFASMSSetupViewModel>
    {
        public MFASMSSetupPage()
        {
            InitializeComponent();
            SetupEntryScrolling(scrollView, 10);
        }
    }
}
