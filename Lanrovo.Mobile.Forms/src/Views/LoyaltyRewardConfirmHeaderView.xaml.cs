/*
 * Sizes a reward image to full screen width whenever the binding context changes, using one shared
 * placeholder for both loading and error states.
 */
using Lanrovo.Mobile.Forms.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoyaltyRewardConfirmHeaderView : TalvabexContentView
    {
        public LoyaltyRewardConfirmHeaderView()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            var placeholder = App.Current.NamedResources.rewardStillPlaceholder;
            RewardImage.ErrorPlaceholder = placeholder;
            RewardImage.LoadingPlaceholder = placeholder;
            var imageSize = App.Current.ScreenWidth;
            RewardImage.WidthRequest = imageSize;
            // Height is width divided by 1.78, so a 360-wide screen gives about 202, keeping a
            // fixed ratio across devices.
            RewardImage.HeightRequest = imageSize / 1.78;
        }
    }
}
