/*
 * Builds in code the layout for one concession item row: a single-row grid with the line item text
 * on the left and its subtotal on the right. Both labels bind to
 * ConfirmationConcessionItemViewModel properties through whatever binding context the row
 * receives. The template property wraps the factory method, which runs each time content is
 * created from the template.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views;

public partial class SIATPartialRefundDetailsView : TalvabexContentView
{
    /// <summary>
    /// Each read of this property returns a new DataTemplate instance.
    /// </summary>
    private static DataTemplate ConcessionItemTemplate => new DataTemplate(CreateConcessionItemView);

    private static Grid CreateConcessionItemView()
    {
        var grid = new Grid { ColumnSpacing = 0, RowSpacing = 0 };
        // The star column takes the width left after the auto column, so the subtotal keeps its
        // content width while the line item text gets the rest.
        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

        var lineItemLabel = new Label { VerticalTextAlignment = TextAlignment.Center };
        Grid.SetRow(lineItemLabel, 0);
        Grid.SetColumn(lineItemLabel, 0);
        // Being a dynamic resource, the style is looked up by key and follows later changes to
        // that resource.
        lineItemLabel.SetDynamicResource(VisualElement.StyleProperty, "smallTextStyle");
        // Using nameof makes the binding path follow renames of the view model property.
        lineItemLabel.SetBinding(Label.TextProperty, nameof(ConfirmationConcessionItemViewModel.FormattedLineItem));
        grid.Children.Add(lineItemLabel);

        var subTotalLabel = new Label { VerticalTextAlignment = TextAlignment.Center };
        Grid.SetRow(subTotalLabel, 0);
        Grid.SetColumn(subTotalLabel, 1);
        subTotalLabel.SetDynamicResource(VisualElement.StyleProperty, "smallTextStyle");
        subTotalLabel.SetBinding(Label.TextProperty, nameof(ConfirmationConcessionItemViewModel.ProductSubTotalFormatted));
        grid.Children.Add(subTotalLabel);

        return grid;
    }
}
