/*
 * Builds the row template that shows each refund payment. Each row is a two-column grid: the left
 * column holds the payment type and the converted card number side by side, and the right column
 * holds an amount derived from the whole payment item. Value converters are looked up through
 * GetResource. It checks this view's own resources first and then the application's resources.
 */
using Autofac;
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TicketRefundsDetailView : TalvabexContentView
    {
        public TicketRefundsDetailView()
        {
            InitializeComponent();
        }

        private DataTemplate CreatePaymentTemplate()
        {
            // The factory lambda runs once for each realized item, so every row gets its own
            // controls and its own converter lookup.
            return new DataTemplate(() =>
            {
                var grid = new Grid { ColumnSpacing = 0d, RowSpacing = 0d };
                // The star column takes whatever width is left over, so a long card number wraps
                // instead of pushing the amount off screen.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

                var paymentStack = new StackLayout { Orientation = StackOrientation.Horizontal };
                Grid.SetColumn(paymentStack, 0);

                var paymentTypeLabel = new Label { Margin = new Thickness(0d, 0d, 10d, 0d) };
                paymentTypeLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_RewardDescTextStyle");
                paymentTypeLabel.SetBinding(Label.TextProperty, new Binding(nameof(Payment.PaymentType)));
                paymentStack.Children.Add(paymentTypeLabel);

                var cardNumberLabel = new Label { LineBreakMode = LineBreakMode.WordWrap };
                cardNumberLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_RewardDescTextStyle");
                // If the lookup finds nothing, the cast yields null and the binding shows the raw
                // card number.
                cardNumberLabel.SetBinding(Label.TextProperty, new Binding(nameof(Payment.CardNumber),
                    converter: (IValueConverter)GetResource("paymentCardNumberConverter")));
                paymentStack.Children.Add(cardNumberLabel);

                grid.Children.Add(paymentStack);

                var paymentLabel = new Label
                {
                    StyleId = "PaymentLabel",
                    HorizontalTextAlignment = TextAlignment.End
                };
                Grid.SetColumn(paymentLabel, 1);
                paymentLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_RewardDescTextStyle");
                // The "." path binds to the whole Payment item, so the converter can read any of
                // its fields to produce the amount.
                paymentLabel.SetBinding(Label.TextProperty, new Binding(".",
                    converter: (IValueConverter)GetResource("paymentToAmountConverter")));
                paymentLabel.WidthRequest = 75d;
                grid.Children.Add(paymentLabel);

                return grid;
            });
        }

        private object GetResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            // This returns null when there is no current application or it has no resource
            // dictionary.
            return Application.Current?.Resources?[key];
        }
    }
}
