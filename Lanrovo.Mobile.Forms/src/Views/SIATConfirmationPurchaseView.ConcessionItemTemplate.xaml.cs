/*
 * Builds in code the view for one concession line item, as an alternative to parsing XAML. The
 * view is a two-column, two-row Grid: the line item text and its subtotal share the top row, and
 * an ingredient line sits beneath them. Every label takes its text from the item's binding context
 * by property name, and gets its style from a resource key.
 */
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class SIATConfirmationPurchaseView : TalvabexContentView
    {
        private sealed partial class ConcessionItemLoader
        {
            internal object[] parentValues;
            internal SIATConfirmationPurchaseView root;

            public ConcessionItemLoader()
            {
            }

            /// <summary>
            /// Each call returns a new Grid, so every item gets its own controls. The bindings
            /// resolve against whatever BindingContext the grid receives later.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var grid = new Grid
                {
                    ColumnSpacing = 0,
                    RowSpacing = 0
                };
                // The Star column takes the width left over after the Auto column fits the
                // subtotal, so a long line item wraps instead of crowding the subtotal.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                var lineItemLabel = new Label();
                Grid.SetRow(lineItemLabel, 0);
                Grid.SetColumn(lineItemLabel, 0);
                // SetDynamicResource ties the label to the resource key, so replacing
                // "smallTextStyle" restyles it without rebuilding the grid.
                lineItemLabel.SetDynamicResource(VisualElement.StyleProperty, "smallTextStyle");
                lineItemLabel.SetBinding(Label.TextProperty, "FormattedLineItem");
                lineItemLabel.VerticalTextAlignment = TextAlignment.Center;
                grid.Children.Add(lineItemLabel);

                var subTotalLabel = new Label();
                Grid.SetRow(subTotalLabel, 0);
                Grid.SetColumn(subTotalLabel, 1);
                subTotalLabel.SetDynamicResource(VisualElement.StyleProperty, "smallTextStyle");
                subTotalLabel.SetBinding(Label.TextProperty, "ProductSubTotalFormatted");
                subTotalLabel.VerticalTextAlignment = TextAlignment.Center;
                grid.Children.Add(subTotalLabel);

                // The bottom margin of 10 separates this item from the next. When
                // ShowProductIngredient is false the label is hidden and takes no layout space, so
                // that gap goes with it.
                var ingredientLabel = new Label
                {
                    Margin = new Thickness(0, 0, 0, 10)
                };
                Grid.SetRow(ingredientLabel, 1);
                Grid.SetColumn(ingredientLabel, 0);
                ingredientLabel.SetBinding(VisualElement.IsVisibleProperty, "ShowProductIngredient");
                ingredientLabel.SetDynamicResource(VisualElement.StyleProperty, "tinyTextStyle");
                ingredientLabel.SetBinding(Label.TextProperty, "ProductIngredient");
                // Start keeps the label only as wide as its text within column 0.
                ingredientLabel.HorizontalOptions = LayoutOptions.Start;
                ingredientLabel.VerticalTextAlignment = TextAlignment.Center;
                grid.Children.Add(ingredientLabel);

                return grid;
            }
        }
    }
}
