/*
 * Item view for a featured rewards scroller. Each instance sizes its reward image to the screen
 * width minus a fixed peek margin at a 16:9 ratio, using a width computed once and shared by all
 * instances. When bound to a reward view model, it picks platform placeholders, shows a
 * placeholder if there is no image URL, and switches between an out-of-quantity status frame and a
 * lock icon, dimming the image in either case.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Mobile.Forms.CustomElements;
using FFImageLoading.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Lanrovo.Mobile.Forms.Extensions;


namespace Lanrovo.Mobile.Forms.DataTemplates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FeaturedRewardsScrollerItemTemplate : ContentView
    {
        #region Fields (8) 

        /// <summary>
        /// Static so the width is computed once, by the first constructed item, and reused by every
        /// later item.
        /// </summary>
        private static double? imageRequestedWidth = null;

        private static bool imagePeekSet;

        private const double peekValue = 50;

        private LoyaltyCustomerRewardMiniViewModel ViewModel;

        private readonly string iOSPlaceHolderImagePrimary = App.Current.NamedResources.rewardStillPlaceholder;

        private readonly string iOSPlaceHolderImage = App.Current.NamedResources.rewardStillPlaceholder;

        private readonly string droidPlaceHolderImagePrimary = App.Current.NamedResources.rewardStillPlaceholder;

        private readonly string droidPlaceHolderImage = App.Current.NamedResources.rewardStillPlaceholder;
        #endregion Fields 

        #region Constructors (1) 

        public FeaturedRewardsScrollerItemTemplate()
        {
            InitializeComponent();

            ResizeImageToIncludePeak();
        }
        #endregion Constructors 

        #region Methods (2) 

        
        private void ResizeImageToIncludePeak()
        {
            // Example: a screen width of 375 gives a requested width of 325, which leaves 50 units
            // for the next item to peek into view.
            if (!imagePeekSet)
            {
                imageRequestedWidth = App.Current.ScreenWidth - peekValue;
                imagePeekSet = true;
            }

            if (imageRequestedWidth.HasValue)
                RewardImage.ResizeKeepingAspectRatio(imageRequestedWidth.Value, 16.0 / 9.0);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // A binding context of any other type, or null, leaves the view as it was.
            if (BindingContext is LoyaltyCustomerRewardMiniViewModel vm)
            {
                ViewModel = vm;

                // On platforms other than iOS and Android, the placeholders are not changed.
                switch (Device.RuntimePlatform)
                {
                    case Device.iOS:
                        RewardImage.ErrorPlaceholder = vm.IsPrimary ? iOSPlaceHolderImagePrimary : iOSPlaceHolderImage;
                        RewardImage.LoadingPlaceholder = vm.IsPrimary ? iOSPlaceHolderImagePrimary : iOSPlaceHolderImage;
                        break;
                    case Device.Android:
                        RewardImage.ErrorPlaceholder = vm.IsPrimary ? droidPlaceHolderImagePrimary : droidPlaceHolderImage;
                        RewardImage.LoadingPlaceholder = vm.IsPrimary ? droidPlaceHolderImagePrimary : droidPlaceHolderImage;
                        break;
                }


                // Only a null URL is replaced here. Otherwise the image source is not changed by
                // this method.
                if (vm.RewardImageUrl == null)
                {
                    switch (Device.RuntimePlatform)
                    {
                        case Device.iOS:
                            RewardImage.Source = vm.IsPrimary ? iOSPlaceHolderImagePrimary :iOSPlaceHolderImage;
                            break;
                        case Device.Android:
                            RewardImage.Source = vm.IsPrimary ? droidPlaceHolderImagePrimary :droidPlaceHolderImage;
                            break;
                    }
                }


                // Out of quantity takes precedence: the lock icon is hidden even when ShowLocked
                // is also true.
                if (vm.ShowOutOfQuantity)
                {
                    LockedOutImage.IsVisible = false;
                    StatusLabel.LabelStyle = ThemeLabelStyle.RewardStatusPrimary;
                    StatusFrame.IsVisible = true; 
                }
                else
                {
                    StatusFrame.IsVisible = false;
                    LockedOutImage.Source = App.Current.NamedResources.LockIcon;
                    LockedOutImage.IsVisible = vm.ShowLocked;
                }

                // Dims the image to 55% opacity when either status applies, and restores it to
                // full opacity otherwise, because a reused view may have been dimmed earlier.
                if (vm.ShowLocked || vm.ShowOutOfQuantity)
                    RewardImage.Opacity = .55d;
                else
                    RewardImage.Opacity = 1d;
            }
        }
        #endregion Methods 
    }
}
