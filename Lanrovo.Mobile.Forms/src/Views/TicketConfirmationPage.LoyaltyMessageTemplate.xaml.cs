/*
 * Builds a data template that shows a loyalty result as two stacked, word-wrapping small-text
 * labels, the first bound to its message and the second to its caption.
 */
using Autofac;
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class TicketConfirmationPage : TalvabexContentPage<BuyTicketsConfirmationViewModel>
    {
        private static DataTemplate CreateLoyaltyMessageTemplate()
        {
            // The factory runs each time the template is instantiated, so every bound item gets
            // its own layout and labels.
            return new DataTemplate(() =>
            {
                var layout = new StackLayout();

                var loyaltyMessageLabel = new Label
                {
                    StyleId = "LoyaltyMessageLabel",
                    LineBreakMode = LineBreakMode.WordWrap
                };
                // A dynamic resource lets the label pick up changes to the smallTextStyle entry
                // while it is shown.
                loyaltyMessageLabel.SetDynamicResource(VisualElement.StyleProperty, "smallTextStyle");
                // The binding path is relative to the item's binding context, and nameof keeps it
                // in step with a property rename.
                loyaltyMessageLabel.SetBinding(Label.TextProperty, nameof(LoyaltyResultMessage.Message));
                layout.Children.Add(loyaltyMessageLabel);

                var loyaltyCaptionLabel = new Label
                {
                    StyleId = "LoyaltyCaptionLabel",
                    LineBreakMode = LineBreakMode.WordWrap
                };
                loyaltyCaptionLabel.SetDynamicResource(VisualElement.StyleProperty, "smallTextStyle");
                loyaltyCaptionLabel.SetBinding(Label.TextProperty, nameof(LoyaltyResultMessage.Caption));
                layout.Children.Add(loyaltyCaptionLabel);

                return layout;
            });
        }
    }
}
