using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    /// <summary>
    /// Top of the home tab: where the user is searching from, with a way to change it, or a
    /// ZIP/location search when no location is known yet.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomeLocationDisplayView : TalvabexContentView<HomeLocationDisplayViewModel>
    {
        public HomeLocationDisplayView()
        {
            InitializeComponent();
        }
    }
}
