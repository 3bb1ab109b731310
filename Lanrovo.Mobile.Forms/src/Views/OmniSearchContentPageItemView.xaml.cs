using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    /// <summary>
    /// A content-page result row in global search.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OmniSearchContentPageItemView : TalvabexContentView<OmniSearchContentPageItemViewModel>
    {
        public OmniSearchContentPageItemView()
        {
            InitializeComponent();
        }
    }
}
