/*
 * Builds, in code, the row view used to show one confirmation ticket in lists: the static
 * DataTemplate calls the factory method each time a row is needed, so every row gets its own grid
 * and labels. All bindings are string paths resolved against the row's BindingContext, so a
 * renamed property is not caught at compile time and its label just stays empty.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Lanrovo.Mobile.Forms.ViewModels;
using CommunityToolkit.Mvvm.Input;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TicketRefundsDetailView : TalvabexContentView
    {
        /// <summary>
        /// One shared template. The factory runs per realised row, so no view instances are shared
        /// between items.
        /// </summary>
        internal static readonly DataTemplate ConfirmationTicketTemplate = new DataTemplate(CreateConfirmationTicketView);

        public TicketRefundsDetailView()
        {
            InitializeComponent();
        }

        // Row for a ConfirmationTicketViewModel: type and seat on the left, prices on the right.
        private static View CreateConfirmationTicketView()
        {
            // The star column takes whatever width the auto column leaves after sizing to the
            // prices, so long captions get squeezed before any price does. Both spacings are zero,
            // so only label margins separate cells.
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
            // A dynamic resource is looked up by key through the resource hierarchy and re-applied
            // if that resource is replaced later.
            ticketTypeLabel.SetDynamicResource(VisualElement.StyleProperty, "smallTextStyle");
            ticketTypeLabel.SetBinding(Label.TextProperty, "TicketTypeCaption");
            grid.Children.Add(ticketTypeLabel);

            var seatLabel = new Label
            {
                Margin = new Thickness(0d),
                VerticalTextAlignment = TextAlignment.Center
            };
            Grid.SetRow(seatLabel, 1);
            Grid.SetColumn(seatLabel, 0);
            seatLabel.SetDynamicResource(VisualElement.StyleProperty, "tinyTextStyle");
            seatLabel.SetBinding(Label.TextProperty, "SeatCaption");
            grid.Children.Add(seatLabel);

            var pricesLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 0d
            };
            // Spanning both rows puts the price block beside the type and seat captions rather
            // than in one row only.
            Grid.SetRow(pricesLayout, 0);
            Grid.SetRowSpan(pricesLayout, 2);
            Grid.SetColumn(pricesLayout, 1);

            // End alignment right-aligns this horizontal row inside the vertical price stack.
            var priceRow = new StackLayout
            {
                HorizontalOptions = LayoutOptions.End,
                Orientation = StackOrientation.Horizontal,
                Spacing = 0d
            };

            var originalPriceLabel = new Label
            {
                Margin = new Thickness(0d),
                TextDecorations = TextDecorations.Strikethrough,
                VerticalTextAlignment = TextAlignment.Center
            };
            // When ShowOriginalPrice is false the struck-through label is hidden and takes no
            // space, so the current price sits alone at the right edge.
            originalPriceLabel.SetBinding(VisualElement.IsVisibleProperty, "ShowOriginalPrice");
            originalPriceLabel.SetDynamicResource(VisualElement.StyleProperty, "tinyTextStyle");
            originalPriceLabel.SetBinding(Label.TextProperty, "OriginalPriceFormatted");
            priceRow.Children.Add(originalPriceLabel);

            var ticketPriceLabel = new Label
            {
                Margin = new Thickness(6d, 0d, 0d, 0d),
                HorizontalOptions = LayoutOptions.End,
                VerticalTextAlignment = TextAlignment.Center
            };
            ticketPriceLabel.SetDynamicResource(VisualElement.StyleProperty, "smallTextStyle");
            ticketPriceLabel.SetBinding(Label.TextProperty, "TicketPriceFormatted");
            priceRow.Children.Add(ticketPriceLabel);

            pricesLayout.Children.Add(priceRow);

            // Sits under the price row, also right-aligned, and shows the bound discount text.
            var discountLabel = new Label
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalTextAlignment = TextAlignment.Center
            };
            discountLabel.SetDynamicResource(VisualElement.StyleProperty, "tinyTextStyle");
            discountLabel.SetBinding(Label.TextProperty, "DiscountPriceDescriptionFormatted");
            pricesLayout.Children.Add(discountLabel);

            grid.Children.Add(pricesLayout);

            return grid;
        }
    }
}
