namespace Lanrovo.Mobile.Forms.Views {
    using Lanrovo.Mobile.Forms.ViewModels;
    using Xamarin.Forms;
    
    
    public partial class TicketConfirmationPurchaseView : TalvabexContentView {
        
        private static DataTemplate CreateConcessionItemTemplate() {
            return new DataTemplate(() => {
                Grid itemGrid = new Grid {
                    ColumnSpacing = 0D,
                    RowSpacing = 0D,
                };
                itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                itemGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                itemGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                
                Label lineItemLabel = new Label {
                    VerticalTextAlignment = TextAlignment.Center,
                };
                Grid.SetRow(lineItemLabel, 0);
                Grid.SetColumn(lineItemLabel, 0);
                lineItemLabel.SetDynamicResource(VisualElement.StyleProperty, "smallTextStyle");
                lineItemLabel.SetBinding(Label.TextProperty, nameof(ConfirmationConcessionItemViewModel.FormattedLineItem));
                itemGrid.Children.Add(lineItemLabel);
                
                Label subTotalLabel = new Label {
                    VerticalTextAlignment = TextAlignment.Center,
                };
                Grid.SetRow(subTotalLabel, 0);
                Grid.SetColumn(subTotalLabel, 1);
                subTotalLabel.SetDynamicResource(VisualElement.StyleProperty, "smallTextStyle");
                subTotalLabel.SetBinding(Label.TextProperty, nameof(ConfirmationConcessionItemViewModel.ProductSubTotalFormatted));
                itemGrid.Children.Add(subTotalLabel);
                
                Label ingredientLabel = new Label {
                    Margin = new Thickness(0D, 0D, 0D, 10D),
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalTextAlignment = TextAlignment.Center,
                };
                Grid.SetRow(ingredientLabel, 1);
                Grid.SetColumn(ingredientLabel, 0);
                ingredientLabel.SetBinding(VisualElement.IsVisibleProperty, nameof(ConfirmationConcessionItemViewModel.ShowProductIngredient));
                ingredientLabel.SetDynamicResource(VisualElement.StyleProperty, "tinyTextStyle");
                ingredientLabel.SetBinding(Label.TextProperty, nameof(ConfirmationConcessionItemViewModel.ProductIngredient));
                itemGrid.Children.Add(ingredientLabel);
                
                return itemGrid;
            });
        }
    }
}
