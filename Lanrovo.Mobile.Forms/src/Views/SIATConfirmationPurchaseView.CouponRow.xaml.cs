/*
 * Builds in code one grid row that shows a coupon's title, promo code and amount through bindings
 * on the labels. CreateCouponItemView lays out the cells and gets its converters from
 * FindTemplateResource, which looks in this view's resources before the application's. The
 * bindings use property names only, so the row expects its binding context to carry Title,
 * PromoCode and Amount.
 */
using Lanrovo.Mobile.Forms.Models;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class SIATConfirmationPurchaseView : TalvabexContentView
    {
        private View CreateCouponItemView()
        {
            var grid = new Grid
            {
                ColumnSpacing = 0,
                IsVisible = true,
                RowSpacing = 0
            };
            // The star column takes whatever width is left after the auto column has sized itself
            // to the amount text, so long titles wrap instead of pushing the amount off screen.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            // Each row is sized to its content, and the title and amount share row 0 with the
            // promo code below the title.
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var titleLabel = new Label
            {
                Margin = new Thickness(0, 20, 0, 0),
                FontSize = 16,
                LineBreakMode = LineBreakMode.WordWrap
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
            // Both visibility and text are bound to PromoCode; with the format below, a code ABC
            // is shown as (ABC).
            promoCodeLabel.SetBinding(VisualElement.IsVisibleProperty,
                new Binding(nameof(Coupon.PromoCode), converter: (IValueConverter)FindTemplateResource("HasTextConverter")));
            promoCodeLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_Emphasized14Style");
            promoCodeLabel.SetBinding(Label.TextProperty, new Binding(nameof(Coupon.PromoCode), stringFormat: "({0})"));
            promoCodeLabel.VerticalTextAlignment = TextAlignment.Center;
            grid.Children.Add(promoCodeLabel);

            var amountLabel = new Label
            {
                Margin = new Thickness(0, 20, 0, 0),
                HorizontalOptions = LayoutOptions.End,
                LineBreakMode = LineBreakMode.WordWrap
            };
            Grid.SetRow(amountLabel, 0);
            Grid.SetColumn(amountLabel, 1);
            amountLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_Emphasized14Style");
            // The "P" parameter goes to CurrencyConverter as it stands; what it does with it is up
            // to that converter.
            amountLabel.SetBinding(Label.TextProperty,
                new Binding(nameof(Coupon.Amount), converter: (IValueConverter)FindTemplateResource("CurrencyConverter"), converterParameter: "P"));
            grid.Children.Add(amountLabel);

            return grid;
        }

        private object FindTemplateResource(string key)
        {
            // Entries in this view's own resources come first, so they win over an application
            // resource with the same key.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            return null;
        }
    }
}
