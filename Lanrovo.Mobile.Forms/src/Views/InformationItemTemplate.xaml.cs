using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    /// <summary>
    /// A header and a detail line (for example the member's savings), bound to an
    /// InformationViewModel.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InformationItemTemplate : StackLayout
    {
        public InformationItemTemplate()
        {
            InitializeComponent();
        }
    }
}
