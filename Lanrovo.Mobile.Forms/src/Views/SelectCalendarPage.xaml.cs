/*
 * Code-behind for a compiled XAML page typed by its select-calendar view model.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectCalendarPage :
        TalvabexContentPage<ViewModels.SelectCalendarViewModel>
    {
        public SelectCalendarPage()
        {
            // Builds the XAML-declared controls, so it must run before they are accessed.
            InitializeComponent();
        }
    }
}
