/*
 * Code-behind for a XAML page compiled at build time, whose generic base type takes
 * SavedCalendarViewModel.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SavedCalendarPage : TalvabexContentPage<SavedCalendarViewModel>
    {
        public SavedCalendarPage()
        {
            // Builds the page's elements from its XAML, so named elements exist only after this
            // call.
            InitializeComponent();
        }
    }
}
