/*
 * Builds one payment row in code as a two-column grid. The left column holds the payment type and
 * the converted card number side by side. The right column holds a fixed-width, right-aligned
 * amount computed from the whole bound item. All three labels share one dynamic style resource,
 * and the amount label is registered by name on the grid.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class SIATConfirmationPurchaseView : TalvabexContentView
    {
        private View LoadPaymentTemplate()
        {
            var grid = new Grid
            {
                ColumnSpacing = 0d,
                RowSpacing = 0d
            };
            // The star column takes whatever width remains, so the details shrink first. The auto
            // column sizes to the amount label, which requests a width of 75.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var detailsLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal
            };
            Grid.SetColumn(detailsLayout, 0);

            var paymentTypeLabel = new Label
            {
                Margin = new Thickness(0, 0, 10.0, 0)
            };
            paymentTypeLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_RewardDescTextStyle");
            paymentTypeLabel.SetBinding(Label.TextProperty, "PaymentType");
            detailsLayout.Children.Add(paymentTypeLabel);

            var cardNumberLabel = new Label
            {
                LineBreakMode = LineBreakMode.TailTruncation
            };
            cardNumberLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_RewardDescTextStyle");
            // When space runs out, tail truncation ends the card number with an ellipsis instead
            // of wrapping it.
            cardNumberLabel.SetBinding(Label.TextProperty, new Binding("CardNumber", converter: (IValueConverter)FindTemplateResource("paymentCardNumberConverter")));
            detailsLayout.Children.Add(cardNumberLabel);

            grid.Children.Add(detailsLayout);

            var paymentLabel = new Label
            {
                StyleId = "PaymentLabel",
                HorizontalTextAlignment = TextAlignment.End,
                WidthRequest = 75d
            };
            Grid.SetColumn(paymentLabel, 1);
            paymentLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_RewardDescTextStyle");
            // The path "." hands the whole binding context to the converter rather than a single
            // property.
            paymentLabel.SetBinding(Label.TextProperty, new Binding(".", converter: (IValueConverter)FindTemplateResource("paymentToAmountConverter")));
            grid.Children.Add(paymentLabel);

            // The name scope set on this grid lets name lookups within the row resolve
            // "PaymentLabel", the same value as its StyleId.
            var nameScope = new NameScope();
            NameScope.SetNameScope(grid, nameScope);
            ((INameScope)nameScope).RegisterName("PaymentLabel", paymentLabel);

            return grid;
        }
    }
}
