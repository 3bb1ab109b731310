/*
 * Builds the visual tree for one ticket line on the purchase confirmation view, in code rather
 * than XAML. The left column shows the ticket type caption above the seat caption. The right
 * column spans both rows and holds the prices followed by a discount description. Every label
 * takes its text by binding to a property name and its style from a dynamic resource key.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class TicketConfirmationPurchaseView : TalvabexContentView
    {
        /// <summary>
        /// Each call builds a fresh grid, so no control is shared between rows. The bindings set no
        /// source, so they resolve against whatever BindingContext the grid receives. Using nameof
        /// only supplies the property names, so any context object with matching properties will
        /// bind.
        /// </summary>
        internal static object LoadConfirmationTicketTemplate()
        {
            // The star column takes whatever width the Auto price column leaves, so long captions
            // give way to the prices. Spacing is zero, so any gaps come only from the margins set
            // below.
            var grid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto }
                },
                ColumnSpacing = 0d,
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                },
                RowSpacing = 0d
            };

            var ticketTypeLabel = new Label
            {
                Margin = new Thickness(0d),
                VerticalTextAlignment = TextAlignment.Center
            };
            Grid.SetRow(ticketTypeLabel, 0);
            Grid.SetColumn(ticketTypeLabel, 0);
            ticketTypeLabel.SetDynamicResource(VisualElement.StyleProperty, "smallTextStyle");
            ticketTypeLabel.SetBinding(Label.TextProperty, nameof(ConfirmationTicketViewModel.TicketTypeCaption));
            grid.Children.Add(ticketTypeLabel);

            var seatLabel = new Label
            {
                Margin = new Thickness(0d),
                VerticalTextAlignment = TextAlignment.Center
            };
            Grid.SetRow(seatLabel, 1);
            Grid.SetColumn(seatLabel, 0);
            seatLabel.SetDynamicResource(VisualElement.StyleProperty, "tinyTextStyle");
            seatLabel.SetBinding(Label.TextProperty, nameof(ConfirmationTicketViewModel.SeatCaption));
            grid.Children.Add(seatLabel);

            var priceStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0d
            };
            Grid.SetRow(priceStack, 0);
            // Spanning both rows places the whole price block beside both captions instead of only
            // the ticket type.
            Grid.SetRowSpan(priceStack, 2);
            Grid.SetColumn(priceStack, 1);

            var priceColumn = new StackLayout
            {
                HorizontalOptions = LayoutOptions.End,
                Orientation = StackOrientation.Vertical,
                Spacing = 0d
            };

            var originalPriceLabel = new Label
            {
                Margin = new Thickness(0d),
                TextDecorations = TextDecorations.Strikethrough,
                VerticalTextAlignment = TextAlignment.Center
            };
            // The struck-through original price shows only while ShowOriginalPrice is true. When
            // it is hidden, the column holds just the current price.
            originalPriceLabel.SetBinding(VisualElement.IsVisibleProperty, nameof(ConfirmationTicketViewModel.ShowOriginalPrice));
            originalPriceLabel.SetDynamicResource(VisualElement.StyleProperty, "tinyTextStyle");
            originalPriceLabel.SetBinding(Label.TextProperty, nameof(ConfirmationTicketViewModel.OriginalPriceFormatted));
            priceColumn.Children.Add(originalPriceLabel);

            var ticketPriceLabel = new Label
            {
                Margin = new Thickness(6d, 0d, 0d, 0d),
                HorizontalOptions = LayoutOptions.End,
                VerticalTextAlignment = TextAlignment.Center
            };
            ticketPriceLabel.SetDynamicResource(VisualElement.StyleProperty, "smallTextStyle");
            ticketPriceLabel.SetBinding(Label.TextProperty, nameof(ConfirmationTicketViewModel.TicketPriceFormatted));
            priceColumn.Children.Add(ticketPriceLabel);

            priceStack.Children.Add(priceColumn);

            // Being the second child of the horizontal stack, the discount text sits to the right
            // of the price column.
            var discountLabel = new Label
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalTextAlignment = TextAlignment.Center
            };
            discountLabel.SetDynamicResource(VisualElement.StyleProperty, "tinyTextStyle");
            discountLabel.SetBinding(Label.TextProperty, nameof(ConfirmationTicketViewModel.DiscountPriceDescriptionFormatted));
            priceStack.Children.Add(discountLabel);

            grid.Children.Add(priceStack);
            return grid;
        }
    }
}
