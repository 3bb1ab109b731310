using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    /// <summary>
    /// Card for a paused membership, bound to a MovieRewardsPausedViewModel: the next billing
    /// date and the Resume Membership link of the shared SubscriptionsMainViewModel.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MovieRewardsPausedItemTemplate : Frame
    {
        public MovieRewardsPausedItemTemplate()
        {
            InitializeComponent();
        }
    }
}
