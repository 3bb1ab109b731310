/*
 * Builds, in code, the visual tree for one ticket row of the refund confirmation view. The row is
 * a two-column grid: ticket type and seat captions are stacked on the left, and a price block on
 * the right spans both rows. Every label takes its text or visibility from a binding path named
 * after a ConfirmationTicketViewModel property, and its style from a dynamic resource key.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class TicketConfirmationRefundView : TalvabexContentView
    {
        /// <summary>
        /// Each call creates a new, independent grid. None of the bindings sets a Source, so they
        /// resolve against whatever BindingContext the returned grid inherits; nameof only supplies
        /// the path strings.
        /// </summary>
        private static object LoadTicketTemplate()
        {
            // The Auto column sizes to the price block's content, and the Star column gets the
            // remaining width. This keeps the prices at their natural width while the captions
            // take whatever is left.
            var ticketGrid = new Grid
            {
                ColumnSpacing = 0.0,
                RowSpacing = 0.0,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };

            var ticketTypeLabel = new Label
            {
                Margin = new Thickness(0.0),
                VerticalTextAlignment = TextAlignment.Center
            };
            Grid.SetRow(ticketTypeLabel, 0);
            Grid.SetColumn(ticketTypeLabel, 0);
            // The style is looked up by key at runtime and reapplied if the resource changes. If
            // the key is not found, the label keeps its default style.
            ticketTypeLabel.SetDynamicResource(VisualElement.StyleProperty, "smallTextStyle");
            ticketTypeLabel.SetBinding(Label.TextProperty, nameof(ConfirmationTicketViewModel.TicketTypeCaption));
            ticketGrid.Children.Add(ticketTypeLabel);

            var seatLabel = new Label
            {
                Margin = new Thickness(0.0),
                VerticalTextAlignment = TextAlignment.Center
            };
            Grid.SetRow(seatLabel, 1);
            Grid.SetColumn(seatLabel, 0);
            seatLabel.SetDynamicResource(VisualElement.StyleProperty, "tinyTextStyle");
            seatLabel.SetBinding(Label.TextProperty, nameof(ConfirmationTicketViewModel.SeatCaption));
            ticketGrid.Children.Add(seatLabel);

            var priceColumn = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 0.0
            };
            Grid.SetRow(priceColumn, 0);
            // Spanning both rows places the price block beside both the type and seat lines.
            Grid.SetRowSpan(priceColumn, 2);
            Grid.SetColumn(priceColumn, 1);

            var priceRow = new StackLayout
            {
                HorizontalOptions = LayoutOptions.End,
                Orientation = StackOrientation.Horizontal,
                Spacing = 0.0
            };

            var originalPriceLabel = new Label
            {
                Margin = new Thickness(0.0),
                TextDecorations = TextDecorations.Strikethrough,
                VerticalTextAlignment = TextAlignment.Center
            };
            // The struck-through original price shows only when ShowOriginalPrice is true. Because
            // priceRow is end-aligned, the current price stays flush right either way.
            originalPriceLabel.SetBinding(VisualElement.IsVisibleProperty, nameof(ConfirmationTicketViewModel.ShowOriginalPrice));
            originalPriceLabel.SetDynamicResource(VisualElement.StyleProperty, "tinyTextStyle");
            originalPriceLabel.SetBinding(Label.TextProperty, nameof(ConfirmationTicketViewModel.OriginalPriceFormatted));
            priceRow.Children.Add(originalPriceLabel);

            var ticketPriceLabel = new Label
            {
                Margin = new Thickness(6.0, 0.0, 0.0, 0.0),
                HorizontalOptions = LayoutOptions.End,
                VerticalTextAlignment = TextAlignment.Center
            };
            ticketPriceLabel.SetDynamicResource(VisualElement.StyleProperty, "smallTextStyle");
            ticketPriceLabel.SetBinding(Label.TextProperty, nameof(ConfirmationTicketViewModel.TicketPriceFormatted));
            priceRow.Children.Add(ticketPriceLabel);

            priceColumn.Children.Add(priceRow);

            // This label sits under the price row in the vertical stack.
            var discountDescriptionLabel = new Label
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalTextAlignment = TextAlignment.Center
            };
            discountDescriptionLabel.SetDynamicResource(VisualElement.StyleProperty, "tinyTextStyle");
            discountDescriptionLabel.SetBinding(Label.TextProperty, nameof(ConfirmationTicketViewModel.DiscountPriceDescriptionFormatted));
            priceColumn.Children.Add(discountDescriptionLabel);

            ticketGrid.Children.Add(priceColumn);
            return ticketGrid;
        }
    }
}
