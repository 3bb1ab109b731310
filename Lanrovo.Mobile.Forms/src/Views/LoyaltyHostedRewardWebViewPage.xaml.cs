/*
 * Adds nothing to its generic base page beyond fixing the LoyaltyHostedRewardWebviewViewModel
 * type.
 */
using Lanrovo.Mobile.Forms.ViewModels;

namespace Lanrovo.Mobile.Forms.Views
{
    public class LoyaltyHostedRewardWebViewPage : TalvabexWebViewPage<LoyaltyHostedRewardWebviewViewModel>
    {
        public LoyaltyHostedRewardWebViewPage()
            : base()
        {
        }
    }
}
