/*
 * A list cell that, each time it is bound to a CineModeReward, switches ExpiredLabel between a
 * warning and a normal small-text style depending on whether the reward has expired.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;

#nullable disable
namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CineModeRewardCell : ViewCell
    {
        public CineModeRewardCell()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // For null or any other binding context, the label keeps whatever style it last had.
            if (BindingContext is CineModeReward reward)
            {
                // The style is looked up by resource key, so it follows later changes to that
                // resource.
                ExpiredLabel.SetDynamicResource(VisualElement.StyleProperty, reward.IsExpired ? "smallTextWarningStyle" : "smallTextStyle");
            }
        }
    }
}
