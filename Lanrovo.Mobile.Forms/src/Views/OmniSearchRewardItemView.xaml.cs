using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using FFImageLoading.Forms;
using FFImageLoading.Transformations;

using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Mobile.Forms.CustomElements;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OmniSearchRewardItemView : TalvabexContentView<OmniSearchRewardItemViewModel>
    {
        public OmniSearchRewardItemView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs on every binding-context change, so a reused entry replaces the previous reward's
        /// picture. ViewModel.Reward must not be null here.
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // Set the cached image error and loading images to no reward
            string noRewardImage = App.Current.NamedResources.noRewardImage;
            // Placeholders are set before Source so they already apply to the load that assigning
            // Source starts.
            RewardImage.ErrorPlaceholder = noRewardImage;
            RewardImage.LoadingPlaceholder = noRewardImage;

            // use the reward image if we have one, otherwise the no reward image
            if (!string.IsNullOrEmpty(this.ViewModel.Reward.ImageUrl))
            {
                RewardImage.Source = ViewModel.Reward.ImageUrl;
            }
            else
            {
                RewardImage.Source = noRewardImage;
            }
        }
    }
}
