/*
 * Code-behind for a carousel view that sets the carousel's height from the app's screen width, so
 * its items keep a fixed width-to-height ratio.
 */
using CommunityToolkit.Mvvm.Input;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Lanrovo.Mobile.Forms.CustomElements;
using Lanrovo.Mobile.Forms.DataTemplates;
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Mobile.Forms.Utilities;
using Xamarin.CommunityToolkit.Behaviors;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FeaturedRewardsScrollerTemplate : TalvabexContentView<FeaturedRewardsScrollerViewModel>
    {
        public FeaturedRewardsScrollerTemplate()
        {
            // This must run first, because CarouselStack is only assigned once the XAML has
            // loaded.
            InitializeComponent();

            // Make all images show the same aspect ratio using height request.
            var screenWidth = App.Current.ScreenWidth;
            // Dividing the width by 16/9 gives a 16:9 height, so a 360-unit screen yields 202.5.
            var newAspectRatioHeight = screenWidth / 1.7777777777777777;

            CarouselStack.HeightRequest = newAspectRatioHeight;
        }
    }
}
