/*
 * Defines a compiled-XAML page whose generic base page type takes the sweepstakes review view
 * model as its type argument.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoyaltySweepstakesReviewPage : TalvabexContentPage<ViewModels.LoyaltySweepstakesReviewViewModel>
    {
        public LoyaltySweepstakesReviewPage()
        {
            // Builds the controls declared in the page's XAML, so they do not exist until this
            // call returns.
            InitializeComponent();
        }
    }
}
