/*
 * Sets up a tappable reward card whenever its binding context becomes a mini reward view model. It
 * sizes the image and card from the screen width, and picks placeholders and label styles by
 * whether the reward is primary. It then shows either an out-of-quantity overlay or a lock icon.
 * Taps go to whichever of two parent view model types owns the card, with the reward as the
 * command parameter. A background colour change after construction rebuilds the shadow effect.
 */
using System;
using System.Runtime.CompilerServices;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class LoyaltyMiniRewardItemTemplate : Frame
    {
        /// <summary>
        /// Width-to-height ratio passed to the image resize, about 1.78.
        /// </summary>
        const double ImageRatio = 16.0 / 9;

        public LoyaltyMiniRewardItemTemplate()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            string featuredPlaceholderImage = App.Current.NamedResources.rewardStillPlaceholder;
            string regularPlaceholderImage = App.Current.NamedResources.rewardStillPlaceholder;

            if(BindingContext is LoyaltyCustomerRewardMiniViewModel l)
            {
                FeaturedRewardImage.ErrorPlaceholder = l.IsPrimary ? featuredPlaceholderImage : regularPlaceholderImage;
                FeaturedRewardImage.LoadingPlaceholder = l.IsPrimary ? featuredPlaceholderImage : regularPlaceholderImage;

                // Clearing first keeps a rebound card from stacking tap handlers, which would run
                // the command once per earlier binding.
                MainStack.GestureRecognizers.Clear();

                var rewardTap = new TapGestureRecognizer();
                rewardTap.Tapped += Reward_Tapped;
                this.MainStack.GestureRecognizers.Add(rewardTap);

                // With no URL the placeholder becomes the source; otherwise Source is left as it
                // is.
                if(l.RewardImageUrl == null)
                { 
                    this.FeaturedRewardImage.Source = l.IsPrimary ? featuredPlaceholderImage : regularPlaceholderImage;
                }

                // For a screen width of 400, a primary card is 380 wide and 315.4 high, and a
                // regular card is 170 wide and about 197 high.
                double imageWidth = l.IsPrimary ? App.Current.ScreenWidth - 20d : 
                    App.Current.ScreenWidth / 2 - 30d;
                double imageHeight = l.IsPrimary ? imageWidth * .83 : imageWidth * 1.159;

                if(!l.IsSignedIn)
                {
                    // Signed-out cards are 40 shorter, so the regular example above becomes about
                    // 157.
                    imageHeight -= 40d;
                }

                this.FeaturedRewardImage.ResizeKeepingAspectRatio(imageWidth, ImageRatio);
                // The image is decoded at the width it is drawn at.
                this.FeaturedRewardImage.DownsampleWidth = imageWidth;

                this.MainStack.WidthRequest = imageWidth;
                this.MainStack.HeightRequest = imageHeight;

                this.RewardDisplayLine1.LabelStyle = l.IsPrimary ? 
                    CustomElements.ThemeLabelStyle.ProfileHighlightFeature : CustomElements.ThemeLabelStyle.RewardDescText;

                // Out of quantity takes precedence: the dark translucent overlay shows and the
                // lock icon stays hidden even if the reward is locked.
                if(l.ShowOutOfQuantity)
                {
                    this.LockedOutImage.IsVisible = false;
                    StatusLabel.LabelStyle = l.IsPrimary ? CustomElements.ThemeLabelStyle.MediumTitle : 
                        CustomElements.ThemeLabelStyle.FormStaticLabelContent;

                    StatusFrame.IsVisible = true;
                    StatusFrame.BackgroundColor = Color.FromHsla(0, 0, 0, 0.55);
                }
                else
                {
                    StatusFrame.IsVisible = false;
                    this.LockedOutImage.Source = App.Current.NamedResources.LockIcon;
                    this.LockedOutImage.IsVisible = l.IsLocked;
                    this.LockedOutImage.Opacity = .25;
                }

                // Opacity is set on both paths so a reused card does not keep the dimming from a
                // previous binding.
                if(l.IsLocked || l.ShowOutOfQuantity)
                {
                    this.FeaturedRewardImage.Opacity = .55;
                }
                else
                {
                    this.FeaturedRewardImage.Opacity = 1;
                }
            }

            // Layout is forced because the size requests above changed after the card was first
            // measured.
            this.ForceLayout();
        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            // MainStack is this frame; the XAML sets its colour before the field is assigned.
            if (propertyName == nameof(BackgroundColor) && this.MainStack != null)
            {
                // The effect is cleared before it is added, so only one shadow is attached.
                this.MainStack.Effects.Clear();
                this.MainStack.Effects.Add(new Effects.ViewShadowEffect());
            }
        }

        /// <summary>
        /// The parent's binding context decides which command receives the tapped reward; any other
        /// parent type ignores the tap.
        /// </summary>
        void Reward_Tapped(object sender, EventArgs e)
        {
            var parentContext = this.Parent.BindingContext;
            if (parentContext is LoyaltyRewardTemplateViewModel l)
            {
                if (this.BindingContext is LoyaltyCustomerRewardMiniViewModel r &&
                    l.RewardSelectedCommand != null)
                {
                    l.RewardSelectedCommand.Execute(r);
                }
            }
            else if (parentContext is LoyaltyCategoryRewardsViewModel vm)
            {
                if (this.BindingContext is LoyaltyCustomerRewardMiniViewModel r1)
                    vm.RewardSelected?.Execute(r1);
            }
        }
    }
}
