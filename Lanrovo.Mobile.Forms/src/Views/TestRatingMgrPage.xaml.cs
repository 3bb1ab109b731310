/*
 * Xamarin.Forms page code-behind, typed to TestRatingMgrViewModel through its generic base, that
 * only loads its XAML.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Mobile.Forms.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace Lanrovo.Mobile.Forms.Views
{
    public partial class TestRatingMgrPage : TalvabexContentPage<TestRatingMgrViewModel>
    {
        public TestRatingMgrPage()
        {
            // Builds the XAML-declared UI; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
