using Lanrovo.Mobile.Forms.ViewModels;

namespace Lanrovo.Mobile.Forms.Views
{
    public class BasicWebPage : TalvabexWebViewPage<BasicWebViewModel>
    {
    }
}
