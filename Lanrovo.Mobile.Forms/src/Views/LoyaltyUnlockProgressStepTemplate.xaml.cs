/*
 * Code-behind for a ViewCell; its constructor only loads the compiled XAML layout and adds no
 * logic.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class LoyaltyUnlockProgressStepTemplate : ViewCell
    {
        public LoyaltyUnlockProgressStepTemplate()
        {
            InitializeComponent();
        }
    }
}
