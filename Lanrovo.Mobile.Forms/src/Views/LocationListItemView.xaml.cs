using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    /// <summary>
    /// A city result row in global search.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LocationListItemView : TalvabexContentView<LocationViewModel>
    {
        public LocationListItemView()
        {
            InitializeComponent();
        }
    }
}
