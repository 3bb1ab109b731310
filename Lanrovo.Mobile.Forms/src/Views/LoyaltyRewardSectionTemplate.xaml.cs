/*
 * Code-behind for a StackLayout whose children come from compiled XAML markup.
 */
using Lanrovo.Mobile.Forms.CustomElements;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoyaltyRewardSectionTemplate : StackLayout
    {
        public LoyaltyRewardSectionTemplate()
        {
            // Builds the child views declared in the XAML; without this call the layout stays
            // empty.
            InitializeComponent();
        }
    }
}
