/*
 * Builds the per-item template that renders each concession line item as one top-aligned label
 * showing its formatted text.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class ConcessionsConfirmationSummaryPage : TalvabexContentPage<BuyConcessionsConfirmationViewModel>
    {
        private static DataTemplate CreateLineItemTemplate()
        {
            // The factory runs once per rendered item, so each item gets its own label.
            return new DataTemplate(() =>
            {
                var cell = new Label();
                cell.SetDynamicResource(VisualElement.StyleProperty, "tl_Regular14Style");
                // The binding resolves against each item's binding context, and nameof keeps this
                // path in step if the property is renamed.
                cell.SetBinding(Label.TextProperty, nameof(ConfirmationConcessionItemViewModel.FormattedLineItem));
                cell.VerticalTextAlignment = TextAlignment.Start;
                return cell;
            });
        }
    }
}
