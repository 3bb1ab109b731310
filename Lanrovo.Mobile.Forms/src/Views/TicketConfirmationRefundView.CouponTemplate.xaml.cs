/*
 * Builds in code the visual tree for one coupon row: a two-column grid whose labels bind to a
 * Coupon's Title, PromoCode and Amount, with a full-width separator line beneath them. Each call
 * creates new controls, and the bindings resolve against whatever BindingContext the returned grid
 * later receives, so every row gets its own instances.
 */
namespace Lanrovo.Mobile.Forms.Views
{
    using Lanrovo.Web.Umbraco.Mobile.ApiModels;
    using Xamarin.Forms;

    public partial class TicketConfirmationRefundView : TalvabexContentView
    {
        private sealed partial class CouponTemplate
        {
            /// <summary>
            /// Returns a freshly built Grid on every call, so no control is shared between rows.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var titleLabel = new Label
                {
                    FontSize = 16,
                    Margin = new Thickness(0, 20, 0, 0),
                    LineBreakMode = LineBreakMode.WordWrap,
                };
                // A dynamic resource keeps the style in step with later changes to that resource
                // rather than capturing it once. Values set directly above, such as the font size,
                // still win over style setters.
                titleLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_HeaderEmphasizedStyle");
                titleLabel.SetBinding(Label.TextProperty, nameof(Coupon.Title));

                var promoCodeLabel = new Label
                {
                    FontSize = 11,
                    VerticalTextAlignment = TextAlignment.Center,
                };
                // Visibility is computed from the PromoCode value by the shared HasTextConverter.
                // The "as" cast gives null if that resource is not an IValueConverter, leaving the
                // binding without a converter.
                promoCodeLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(Coupon.PromoCode), converter: Application.Current.Resources["HasTextConverter"] as IValueConverter));
                promoCodeLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_Emphasized14Style");
                // Wraps the code in parentheses; for example, SAVE10 is shown as (SAVE10).
                promoCodeLabel.SetBinding(Label.TextProperty, new Binding(nameof(Coupon.PromoCode), stringFormat: "({0})"));

                var amountLabel = new Label
                {
                    Margin = new Thickness(0, 20, 0, 0),
                    HorizontalOptions = LayoutOptions.End,
                    LineBreakMode = LineBreakMode.WordWrap,
                };
                amountLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_Emphasized14Style");
                // The amount is formatted by the shared CurrencyConverter. End alignment keeps it
                // flush right within the Auto-width second column.
                amountLabel.SetBinding(Label.TextProperty, new Binding(nameof(Coupon.Amount), converter: Application.Current.Resources["CurrencyConverter"] as IValueConverter));

                var separator = new BoxView
                {
                    HeightRequest = 1,
                    Margin = new Thickness(0, 20, 0, 0),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Start
                };
                separator.SetDynamicResource(VisualElement.BackgroundColorProperty, "separatorColor");

                // Title sits at column 0, row 0, with the promo code under it at row 1 and the
                // amount beside the title at column 1, row 0. The separator uses the left, right,
                // top, bottom overload, so {0, 2, 2, 3} spans both columns in row 2.
                return new Grid
                {
                    RowSpacing = 0,
                    ColumnSpacing = 0,
                    IsVisible = true,

                    ColumnDefinitions =
                    {
                        new ColumnDefinition
                        {
                            // The Star column takes whatever width the Auto column leaves after
                            // sizing to the amount, so long titles wrap instead of pushing the
                            // amount aside.
                            Width = GridLength.Star
                        },

                        new ColumnDefinition
                        {
                            Width = GridLength.Auto
                        }
                    },

                    RowDefinitions =
                    {
                        new RowDefinition
                        {
                            // All three rows size to their content. With zero row spacing, the
                            // vertical gaps come only from the 20-unit top margins on the title,
                            // amount and separator.
                            Height = GridLength.Auto
                        },

                        new RowDefinition
                        {
                            Height = GridLength.Auto
                        },

                        new RowDefinition
                        {
                            Height = GridLength.Auto
                        }
                    },

                    Children =
                    {
                        { titleLabel, 0, 0 },
                        { promoCodeLabel, 0, 1 },
                        { amountLabel, 1, 0 },
                        { separator, 0, 2, 2, 3 },
                    }
                };
            }
        }
    }
}
