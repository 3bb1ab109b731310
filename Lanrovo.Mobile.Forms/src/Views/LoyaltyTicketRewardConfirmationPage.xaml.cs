/*
 * Code-behind for a reward confirmation page that sizes its image and main stack from the screen
 * width and sets image placeholders once the view model is assigned.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Mobile.Forms.CustomElements;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoyaltyTicketRewardConfirmationPage : TalvabexContentPage<LoyaltyTicketConfirmViewModel>
    {
        public LoyaltyTicketRewardConfirmationPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs after the view model is set, because the image source fallback reads
        /// ViewModel.CustomerReward.
        /// </summary>
        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();

            string rewardStillPlaceholder = App.Current.NamedResources.rewardStillPlaceholder;
            RewardImage.ErrorPlaceholder = rewardStillPlaceholder;
            RewardImage.LoadingPlaceholder = rewardStillPlaceholder;

            // With no landscape URL, the image shows the placeholder itself instead of a source.
            if (ViewModel.CustomerReward.ImageUrlLandscapeLarge == null)
            {
                RewardImage.Source = rewardStillPlaceholder;
            }

            double imageSquareLength = App.Current.ScreenWidth;
            RewardImage.WidthRequest = imageSquareLength;
            // For a 360-wide screen, the image is 360 wide and 360 / 1.78 ≈ 202.2 high.
            RewardImage.HeightRequest = imageSquareLength / 1.78;

            // For the same 360-wide screen, the stack height is 360 × 0.898 ≈ 323.3.
            double mainStackHeightSmall = imageSquareLength * 0.898;

            MainStack.WidthRequest = imageSquareLength;
            MainStack.HeightRequest = mainStackHeightSmall;

        }
    }
}
