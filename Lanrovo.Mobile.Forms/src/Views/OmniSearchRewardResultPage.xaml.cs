/*
 * Declares a XAML page, compiled at build time, built on TalvabexContentPage with
 * OmniSearchRewardResultViewModel as its type argument.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Lanrovo.Mobile.Forms.ViewModels;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OmniSearchRewardResultPage : TalvabexContentPage<OmniSearchRewardResultViewModel>
    {
        public OmniSearchRewardResultPage()
        {
            // Builds the controls declared in the paired XAML, so they exist before any code uses
            // them.
            InitializeComponent();
        }
    }
}
