/*
 * Declares a XAML-backed view whose generic base is typed with GoNowViewModel.
 */
using Lanrovo.Mobile.Forms.ViewModels;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class GoNowView : TalvabexContentView<GoNowViewModel>
    {
        public GoNowView()
        {
            // Builds the layout declared in the paired XAML file.
            InitializeComponent();
        }
    }
}
