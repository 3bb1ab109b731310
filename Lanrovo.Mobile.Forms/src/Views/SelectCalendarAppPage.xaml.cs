/*
 * Code-behind for a XAML page typed to SelectCalendarAppViewModel; its constructor only loads the
 * compiled markup.
 */
using Xamarin.CommunityToolkit.Behaviors;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectCalendarAppPage : TalvabexContentPage<ViewModels.SelectCalendarAppViewModel>
    {
        public SelectCalendarAppPage()
        {
            // Builds the elements declared in the XAML.
            InitializeComponent();
        }
    }
}
