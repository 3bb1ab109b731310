/*
 * Builds in code the row layout that shows one coupon in the partial refund details view. The row
 * is a two-column grid whose labels bind to a Coupon's title, promo code and amount. Styles and
 * converters are looked up by key. The method only sets up bindings, so the values come from the
 * binding context the grid receives.
 */
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class SIATPartialRefundDetailsView : TalvabexContentView
    {
        private View LoadCouponDataTemplate()
        {
            var grid = new Grid
            {
                ColumnSpacing = 0,
                IsVisible = true,
                RowSpacing = 0
            };
            // The star column takes the remaining width for the title and promo code, while the
            // auto column is only as wide as the amount, keeping it at the right edge.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var titleLabel = new Label
            {
                Margin = new Thickness(0, 20, 0, 0),
                FontSize = 16,
                LineBreakMode = LineBreakMode.TailTruncation
            };
            Grid.SetRow(titleLabel, 0);
            Grid.SetColumn(titleLabel, 0);
            titleLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_HeaderEmphasizedStyle");
            titleLabel.SetBinding(Label.TextProperty, nameof(Coupon.Title));
            grid.Children.Add(titleLabel);

            var promoCodeLabel = new Label
            {
                FontSize = 11
            };
            Grid.SetRow(promoCodeLabel, 1);
            Grid.SetColumn(promoCodeLabel, 0);
            // Visibility is derived from PromoCode through the StringEmptyBoolean converter,
            // separately from the text binding below.
            promoCodeLabel.SetBinding(VisualElement.IsVisibleProperty,
                new Binding(nameof(Coupon.PromoCode),
                    converter: (IValueConverter)FindStaticResource("StringEmptyBoolean")));
            promoCodeLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_Emphasized14Style");
            // stringFormat wraps the code in parentheses, so SAVE10 is shown as "(SAVE10)".
            promoCodeLabel.SetBinding(Label.TextProperty,
                new Binding(nameof(Coupon.PromoCode), stringFormat: "({0})"));
            promoCodeLabel.VerticalTextAlignment = TextAlignment.Center;
            grid.Children.Add(promoCodeLabel);

            var amountLabel = new Label
            {
                Margin = new Thickness(0, 20, 0, 0),
                HorizontalOptions = LayoutOptions.End,
                LineBreakMode = LineBreakMode.TailTruncation
            };
            // Shares row 0 with the title, and the title's tail truncation within the star column
            // leaves room for the amount.
            Grid.SetRow(amountLabel, 0);
            Grid.SetColumn(amountLabel, 1);
            amountLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_Emphasized14Style");
            // How the "P" parameter is read depends on the DecimalToUSDollar converter.
            amountLabel.SetBinding(Label.TextProperty,
                new Binding(nameof(Coupon.Amount),
                    converter: (IValueConverter)FindStaticResource("DecimalToUSDollar"),
                    converterParameter: "P"));
            grid.Children.Add(amountLabel);

            return grid;
        }

        /// <summary>
        /// Checks this view's own Resources first, then application-wide resources, whose indexer
        /// throws if the key is missing there too.
        /// </summary>
        private object FindStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }
    }
}
