/*
 * Sets the promo carousel's height from the app's screen width so the area keeps a 16:9 shape.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class HomePagePromoAdsView : TalvabexContentView<HomePromoAdViewModel>
    {
        public HomePagePromoAdsView()
        {
            InitializeComponent();
            var screenWidth = App.Current.ScreenWidth;
            var imageRatio = 16d/9d;
            // For example, a screen width of 360 gives 360 / (16/9) = 202.5 as the height.
            CarouselStack.HeightRequest = screenWidth/imageRatio;
        }
    }
}
