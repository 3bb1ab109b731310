/*
 * Builds the visual tree for one coupon row: a grid whose left column stacks a title and an
 * optional promo code, and whose right column shows the amount beside the title. Every binding
 * uses a relative path with no source, so the values come from whatever BindingContext the grid
 * inherits.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Lanrovo.Mobile.Forms.Converters;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class SIATFullRefundDetailView : TalvabexContentView
    {
        private sealed partial class CouponItemTemplate
        {
            internal object LoadDataTemplate()
            {
                // The star column takes the remaining width so long titles wrap, while the auto
                // column shrinks to fit the amount.
                var grid = new Grid()
                {
                    ColumnDefinitions = new ColumnDefinitionCollection
                    {
                        new ColumnDefinition { Width = GridLength.Star },
                        new ColumnDefinition { Width = GridLength.Auto }
                    },
                    RowDefinitions = new RowDefinitionCollection
                    {
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Auto }
                    },
                    ColumnSpacing = 0,
                    IsVisible = true,
                    RowSpacing = 0
                };

                // The 20-unit top margin matches the amount label's margin, so the title and
                // amount start level in row 0.
                var childLabel0 = new Label { Margin = new Thickness(0, 20, 0, 0), FontSize = 16, LineBreakMode = LineBreakMode.WordWrap };
                childLabel0.SetDynamicResource(VisualElement.StyleProperty, "tl_HeaderEmphasizedStyle");
                childLabel0.SetBinding(Label.TextProperty, new Binding { Path = "Title" });
                grid.Children.Add(childLabel0);
                Grid.SetRow(childLabel0, 0);
                Grid.SetColumn(childLabel0, 0);

                var childLabel1 = new Label { FontSize = 11, VerticalTextAlignment = TextAlignment.Center };
                // The converter is fetched once by indexer from the application resources, so a
                // missing "HasTextConverter" key throws here rather than failing quietly.
                childLabel1.SetBinding(Label.IsVisibleProperty, new Binding { Path = "PromoCode", Converter = (IValueConverter)Application.Current.Resources["HasTextConverter"] });
                childLabel1.SetDynamicResource(VisualElement.StyleProperty, "tl_Emphasized14Style");
                // For a PromoCode of "SAVE10", the StringFormat shows "(SAVE10)".
                childLabel1.SetBinding(Label.TextProperty, new Binding { StringFormat="({0})", Path = "PromoCode" });
                grid.Children.Add(childLabel1);
                Grid.SetRow(childLabel1, 1);
                Grid.SetColumn(childLabel1, 0);

                var childLabel2 = new Label { Margin = new Thickness(0, 20, 0, 0), HorizontalOptions = LayoutOptions.End, LineBreakMode = LineBreakMode.WordWrap };
                childLabel2.SetDynamicResource(VisualElement.StyleProperty, "tl_Emphasized14Style");
                // The amount label receives "P" as the converter parameter; how it is formatted
                // depends entirely on the "CurrencyConverter" resource.
                childLabel2.SetBinding(Label.TextProperty, new Binding { Converter = (IValueConverter)Application.Current.Resources["CurrencyConverter"], ConverterParameter = "P", Path = "Amount" });
                grid.Children.Add(childLabel2);
                Grid.SetRow(childLabel2, 0);
                Grid.SetColumn(childLabel2, 1);

                // The grid is the row's root element.
                return grid;
            }
        }
    }
}
