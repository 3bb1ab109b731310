/*
 * Page whose constructor only builds its XAML-declared layout, typed by its base to
 * LoyaltySweepstakesConfirmViewModel.
 */
using Lanrovo.Mobile.Forms.CustomElements;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class LoyaltySweepstakesConfirmPage : TalvabexContentPage<ViewModels.LoyaltySweepstakesConfirmViewModel>
    {
        public LoyaltySweepstakesConfirmPage()
        {
            // Builds the XAML-declared controls, which exist only after this call.
            InitializeComponent();
        }
    }
}
