/*
 * Builds, in code, the view for one coupon row. It is a two-column grid with the title and promo
 * code stacked on the left, the amount on the right, and a full-width separator underneath. The
 * labels bind to Title, PromoCode and Amount on whatever binding context the grid receives.
 * Converters are found by key through FindStaticResource, which checks the entries of parentValues
 * first and then the application resources.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class TicketConfirmationPurchaseView : TalvabexContentView
    {
        private sealed partial class CouponTemplate
        {
            internal object LoadDataTemplate()
            {
                var grid = new Grid
                {
                    ColumnSpacing = 0d,
                    IsVisible = true,
                    RowSpacing = 0d
                };
                // The star column takes the remaining width so a long title wraps, while the auto
                // column is only as wide as the amount; the three auto rows hold title, promo code
                // and separator in that order.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                var titleLabel = new Label
                {
                    Margin = new Thickness(0d, 20d, 0d, 0d),
                    FontSize = 16d,
                    LineBreakMode = LineBreakMode.WordWrap
                };
                Grid.SetRow(titleLabel, 0);
                Grid.SetColumn(titleLabel, 0);
                titleLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_HeaderEmphasizedStyle");
                titleLabel.SetBinding(Label.TextProperty, new Binding("Title"));
                grid.Children.Add(titleLabel);

                var promoCodeLabel = new Label
                {
                    FontSize = 11d
                };
                Grid.SetRow(promoCodeLabel, 1);
                Grid.SetColumn(promoCodeLabel, 0);
                // If neither lookup finds HasTextConverter, the cast of null yields null and the
                // binding is created without a converter.
                promoCodeLabel.SetBinding(VisualElement.IsVisibleProperty,
                    new Binding("PromoCode", converter: (IValueConverter)FindStaticResource("HasTextConverter")));
                promoCodeLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_Emphasized14Style");
                // The format wraps the code in parentheses, so a PromoCode of "SAVE10" shows as
                // "(SAVE10)".
                promoCodeLabel.SetBinding(Label.TextProperty, new Binding("PromoCode", stringFormat: "({0})"));
                promoCodeLabel.VerticalTextAlignment = TextAlignment.Center;
                grid.Children.Add(promoCodeLabel);

                var amountLabel = new Label
                {
                    Margin = new Thickness(0d, 20d, 0d, 0d),
                    HorizontalOptions = LayoutOptions.End,
                    LineBreakMode = LineBreakMode.WordWrap
                };
                // Shares row 0 with the title but sits in the auto column, pushed to its end.
                Grid.SetRow(amountLabel, 0);
                Grid.SetColumn(amountLabel, 1);
                amountLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_Emphasized14Style");
                amountLabel.SetBinding(Label.TextProperty,
                    new Binding("Amount", converter: (IValueConverter)FindStaticResource("CurrencyConverter"), converterParameter: "P"));
                grid.Children.Add(amountLabel);

                var separator = new BoxView
                {
                    Margin = new Thickness(0d, 20d, 0d, 0d)
                };
                // Row 2 plus a span of two columns lets the one-unit-high box run under both the
                // text and the amount.
                Grid.SetRow(separator, 2);
                Grid.SetColumn(separator, 0);
                Grid.SetColumnSpan(separator, 2);
                separator.SetDynamicResource(VisualElement.BackgroundColorProperty, "separatorColor");
                separator.HeightRequest = 1d;
                separator.HorizontalOptions = LayoutOptions.FillAndExpand;
                separator.VerticalOptions = LayoutOptions.Start;
                grid.Children.Add(separator);

                return grid;
            }

            private object FindStaticResource(string key)
            {
                // Entries are tried in enumeration order, and the first VisualElement whose own
                // Resources contain the key wins; other entries are skipped.
                if (parentValues != null)
                {
                    foreach (var parent in parentValues)
                    {
                        if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var value))
                        {
                            return value;
                        }
                    }
                }

                // Application.Current can be null, and the null-conditional access then skips this
                // fallback.
                var applicationResources = Application.Current?.Resources;
                if (applicationResources != null && applicationResources.TryGetValue(key, out var applicationValue))
                {
                    return applicationValue;
                }

                // Reached when no parent and no application dictionary holds the key.
                return null;
            }
        }
    }
}
