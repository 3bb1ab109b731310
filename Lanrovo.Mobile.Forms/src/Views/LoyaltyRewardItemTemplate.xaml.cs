/*
 * Lays out one tappable reward card that switches between a large and a small variant based on
 * IsPrimary, and dims or overlays it when the reward is locked or out of quantity. Each time the
 * binding context changes, it reapplies the image placeholders, the tap handler, the size, the
 * label styles and the overlay state, then forces a layout. A tap passes the bound reward to a
 * selection command on the parent's binding context, trying one parent view model type before the
 * other. Changing the background color re-attaches the shadow effect.
 */
using System;
using Lanrovo.Mobile.Forms.CustomElements;
using Lanrovo.Mobile.Forms.Effects;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.ViewModels;
using FFImageLoading.Transformations;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoyaltyRewardItemTemplate : Frame
	{
        private const double ImageRatio = (16.0 / 9);
        public LoyaltyRewardItemTemplate ()
		{
			InitializeComponent ();
		}

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            const string imageName = "no_reward_image_lg.jpg";
            const string imageNameSmall = "no_reward_image_sm.jpg";

            // A null or non-reward context only triggers a relayout, so settings from the previous
            // reward stay in place.
            if (!(BindingContext is LoyaltyCustomerRewardViewModel template))
            {
                ForceLayout();
                return;
            }

            FeaturedRewardImage.ErrorPlaceholder = template.IsPrimary ? imageName : imageNameSmall;
            FeaturedRewardImage.LoadingPlaceholder = template.IsPrimary ? imageName : imageNameSmall;

            // Clearing first means rebinding the same card never adds a second tap handler, so
            // each tap runs the selection only once.
            MainStack.GestureRecognizers.Clear();
            var tapGesture = new TapGestureRecognizer();
            tapGesture.Tapped += Tap_Tapped;
            MainStack.GestureRecognizers.Add(tapGesture);

            // The placeholder becomes the source only when the URL is null; otherwise Source is
            // left untouched.
            if (template.RewardImageUrl == null)
            {
                FeaturedRewardImage.Source = template.IsPrimary ? imageName : imageNameSmall;
            }

            // With a screen width of 400, a primary card is 380 wide and a secondary card is 170
            // wide.
            var width = template.IsPrimary ? App.Current.ScreenWidth - 20 : (App.Current.ScreenWidth / 2) - 30;

            FeaturedRewardImage.ResizeKeepingAspectRatio(width, ImageRatio);
            FeaturedRewardImage.DownsampleWidth = width;
            // Continuing that example, the heights are 380 × 0.898 ≈ 341.2 and 170 × 1.257 ≈
            // 213.7; signed-out users get 40 less.
            double cardHeight = template.IsPrimary ? width * 0.898 : (width * 1.257);

            if (!template.IsSignedIn)
            {
                cardHeight -= 40;
            }

            MainStack.WidthRequest = width;
            MainStack.HeightRequest = cardHeight;

            RewardDisplayLine1.LabelStyle = template.IsPrimary ? ThemeLabelStyle.LargeButtonLabel : ThemeLabelStyle.RewardTitleText;

            if (template.ShowOutOfQuantity)
            {
                LockedOutImage.IsVisible = false;
                StatusLabel.LabelStyle = template.IsPrimary ? ThemeLabelStyle.ConfirmationLabel : ThemeLabelStyle.SmallTitleText;
                StatusFrame.IsVisible = true;
                // Zero hue, saturation and lightness with 0.55 alpha gives a translucent black
                // overlay.
                StatusFrame.BackgroundColor = Color.FromHsla(0, 0, 0, 0.55);

            }
            else
            {
                LockedOutImage.Source = App.Current.NamedResources.LockIcon;
                LockedOutImage.IsVisible = template.IsLocked;
                LockedOutImage.Opacity = .25;
                StatusFrame.IsVisible = false;
            }

            // Either state dims the image, even when the lock icon is hidden.
            if (template.IsLocked || template.ShowOutOfQuantity)
            {
                FeaturedRewardImage.Opacity = .55;
            }
            else
            {
                FeaturedRewardImage.Opacity = 1;
            }
            
            ForceLayout();
        }

        protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            if (propertyName == nameof(BackgroundColor))
            {
                // Clearing before adding keeps exactly one shadow effect, however often the color
                // changes.
                MainStack.Effects.Clear();
                MainStack.Effects.Add(new ViewShadowEffect());
            }
        }

        private void Tap_Tapped(object sender, EventArgs e)
        {
            // The regular template's view model is tried first, and when it matches the category
            // view model is never checked.
            var normalTemplateParent = Parent.BindingContext as LoyaltyRewardTemplateViewModel;

            if (normalTemplateParent != null)
            {
                if (BindingContext is LoyaltyCustomerRewardViewModel selectedItem)
                {
                    if(normalTemplateParent.RewardSelectedCommand != null)
                        normalTemplateParent.RewardSelectedCommand.Execute(selectedItem);
                }
                return;
            }

            var categoryTemplateParent = Parent.BindingContext as LoyaltyCategoryRewardsViewModel;

            if (categoryTemplateParent != null)
            {
                if (BindingContext is LoyaltyCustomerRewardViewModel selectedItem)
                {
                    // The null-conditional call skips the tap silently when no command is set.
                    categoryTemplateParent.RewardSelected?.Execute(selectedItem);
                }
                return;
            }
        }
    }
}
