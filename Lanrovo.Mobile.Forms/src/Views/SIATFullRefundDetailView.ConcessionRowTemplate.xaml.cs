/*
 * Builds the row template for a concession item: each row is a one-row grid with a line-item label
 * in a stretching left column and a subtotal label in an auto-sized right column. Both labels use
 * the "smallTextStyle" resource and bind by property name to a
 * ConfirmationConcessionItemViewModel.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class SIATFullRefundDetailView : TalvabexContentView
    {
        private static DataTemplate CreateConcessionItemTemplate()
        {
            // The lambda runs once for each row the list creates, so every row gets its own labels
            // and grid, and its bindings resolve against that row's BindingContext.
            return new DataTemplate(() =>
            {
                var lineItemLabel = new Label
                {
                    VerticalTextAlignment = TextAlignment.Center
                };
                Grid.SetRow(lineItemLabel, 0);
                Grid.SetColumn(lineItemLabel, 0);
                // A dynamic resource keeps the style tied to the key, so replacing
                // "smallTextStyle" later restyles rows that already exist.
                lineItemLabel.SetDynamicResource(VisualElement.StyleProperty, "smallTextStyle");
                lineItemLabel.SetBinding(Label.TextProperty, nameof(ConfirmationConcessionItemViewModel.FormattedLineItem));

                var subTotalLabel = new Label
                {
                    VerticalTextAlignment = TextAlignment.Center
                };
                Grid.SetRow(subTotalLabel, 0);
                Grid.SetColumn(subTotalLabel, 1);
                subTotalLabel.SetDynamicResource(VisualElement.StyleProperty, "smallTextStyle");
                subTotalLabel.SetBinding(Label.TextProperty, nameof(ConfirmationConcessionItemViewModel.ProductSubTotalFormatted));

                // The auto column is sized to the subtotal first, and the star column takes only
                // the width left over.
                var stackLayout = new Grid
                {
                    ColumnSpacing = 0,
                    RowSpacing = 0,
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                        new ColumnDefinition { Width = GridLength.Auto }
                    },
                    RowDefinitions =
                    {
                        new RowDefinition { Height = GridLength.Auto },
                    },
                    Children =
                    {
                        lineItemLabel,
                        subTotalLabel
                    }
                };
                return stackLayout;
            });
        }
    }
}
