/*
 * Xamarin.Forms page code-behind whose generic base page type takes BenefitsViewModel as its type
 * argument.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class BenefitsPage : TalvabexContentPage<BenefitsViewModel>
    {
        public BenefitsPage()
        {
            // Loads the XAML layout, so named elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
