/*
 * Sets up a reward image card each time its binding context becomes a loyalty reward view model.
 * It shares one placeholder for loading, error and missing images, and sizes the image to the
 * screen width. It then shows either an out-of-quantity status overlay or a lock icon, and dims
 * the image in both states.
 */
using Xamarin.Forms.Xaml;
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Mobile.Forms.CustomElements;

using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class LoyaltyRewardRedeemImageView : TalvabexContentView
    {

        private LoyaltyCustomerRewardBaseViewModel vm;

        public LoyaltyRewardRedeemImageView()
        {
            InitializeComponent ();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            vm = BindingContext as LoyaltyCustomerRewardBaseViewModel;
            // Any other context type returns here and leaves the controls as they were.
            if (vm == null)
            {
                return;
            }

            var placeholderSrc = App.Current.NamedResources.rewardStillPlaceholder;
            RewardImage.ErrorPlaceholder = placeholderSrc;
            RewardImage.LoadingPlaceholder = placeholderSrc;

            // When a large landscape URL exists, Source is not set here.
            if (vm.CustomerReward.ImageUrlLandscapeLarge == null)
            {
                RewardImage.Source = placeholderSrc;
            }

            double screenWidth = App.Current.ScreenWidth;
            RewardImage.WidthRequest = screenWidth;
            // Height is width / 1.78, so a width of 360 gives a height of about 202.
            RewardImage.HeightRequest = screenWidth / 1.78;

            // Out of quantity wins: the lock icon stays hidden even if the reward is locked.
            if(vm.ShowOutOfQuantity)
            {
                LockedOutImage.IsVisible = false;
                StatusLabel.LabelStyle = ThemeLabelStyle.RewardStatusPrimary;
                StatusFrame.IsVisible = true;
                StatusFrame.BackgroundColor = Color.FromHsla(0,0,0, 0.55);
            }
            else
            {
                LockedOutImage.Source = App.Current.NamedResources.LockIcon;
                LockedOutImage.IsVisible = vm.IsLocked;

                StatusFrame.IsVisible = false;
            }
            
            if(vm.IsLocked || vm.ShowOutOfQuantity)
            {
                // Opacity is only lowered in this method and never restored to full.
                RewardImage.Opacity = 0.55;
            }

        }


    }
}
