/*
 * Code-behind for a Frame view whose layout comes from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MovieRewardsPausePendingItemTemplate : Frame
    {
        public MovieRewardsPausePendingItemTemplate()
        {
            // Builds the XAML-defined children, which do not exist before this call.
            InitializeComponent();
        }
    }
}
