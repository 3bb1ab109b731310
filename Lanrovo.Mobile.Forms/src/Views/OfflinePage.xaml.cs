/*
 * Xamarin.Forms page whose compiled XAML layout is paired with OfflineViewModel through its
 * generic base page.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Lanrovo.Mobile.Forms.ViewModels;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OfflinePage : TalvabexContentPage<OfflineViewModel>
    {
        public OfflinePage()
        {
            // Builds the controls declared in the page's XAML.
            InitializeComponent();
        }
    }
}
