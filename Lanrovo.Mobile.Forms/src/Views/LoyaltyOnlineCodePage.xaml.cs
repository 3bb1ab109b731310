using Lanrovo.Mobile.Forms.ViewModels;

namespace Lanrovo.Mobile.Forms.Views
{
    /// <summary>
    /// A reward's online code: the code, copy and email
    /// actions, and how to use it.
    /// </summary>
    public partial class LoyaltyOnlineCodePage : TalvabexContentPage<LoyaltyOnlineCodeViewModel>
    {
        public LoyaltyOnlineCodePage()
        {
            InitializeComponent();
        }
    }
}
