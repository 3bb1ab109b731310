/*
 * Code-behind for a page typed with StartupViewModel, whose constructor only builds the XAML
 * layout, which is compiled at build time.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StartupView : TalvabexContentPage<StartupViewModel>
    {
        public StartupView()
        {
            // Creates the controls declared in the paired XAML; fields for named elements stay
            // null until this runs.
            InitializeComponent();
        }
    }
}
