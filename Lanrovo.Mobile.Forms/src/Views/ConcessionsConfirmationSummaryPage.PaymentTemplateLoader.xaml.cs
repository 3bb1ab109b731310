/*
 * Builds, in code, the visual tree for one payment row. The tree is a two-column grid: the left
 * column holds the payment type and the converted card number side by side, and the right column
 * holds a right-aligned amount. All three labels share one dynamic style. Each value converter is
 * looked up by key, first in the resources of the `parentValues` entries and then in application
 * resources. If neither has the key, building the row fails.
 */
using System.Collections.Generic;
using Lanrovo.Mobile.Forms.ViewModels;
using MonkeyCache.FileStore;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class ConcessionsConfirmationSummaryPage : TalvabexContentPage<BuyConcessionsConfirmationViewModel>
    {
        private sealed partial class PaymentTemplateLoader
        {
            internal object LoadDataTemplate()
            {
                var grid = new Grid
                {
                    ColumnSpacing = 0d,
                    RowSpacing = 0d
                };
                // Each call creates its own name scope on the new grid, so every row can register
                // "PaymentLabel" without clashing with other rows.
                var nameScope = new NameScope();
                NameScope.SetNameScope(grid, nameScope);

                // The star column takes whatever width remains for the card details. The auto
                // column sizes to the amount label, which requests 75 units.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

                var cardStack = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal
                };
                Grid.SetColumn(cardStack, 0);

                var paymentTypeLabel = new Label
                {
                    Margin = new Thickness(0d, 0d, 10d, 0d)
                };
                paymentTypeLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_RewardDescTextStyle");
                paymentTypeLabel.SetBinding(Label.TextProperty, new Binding("PaymentType"));
                cardStack.Children.Add(paymentTypeLabel);

                var cardNumberLabel = new Label
                {
                    LineBreakMode = LineBreakMode.WordWrap
                };
                cardNumberLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_RewardDescTextStyle");
                // The converter is resolved while the tree is built. A missing key throws here
                // rather than when the binding runs.
                cardNumberLabel.SetBinding(Label.TextProperty, new Binding("CardNumber", converter: FindConverter("paymentCardNumberConverter")));
                cardStack.Children.Add(cardNumberLabel);

                grid.Children.Add(cardStack);

                var paymentLabel = new Label
                {
                    HorizontalTextAlignment = TextAlignment.End,
                    StyleId = "PaymentLabel"
                };
                ((INameScope)nameScope).RegisterName("PaymentLabel", paymentLabel);
                Grid.SetColumn(paymentLabel, 1);
                paymentLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_RewardDescTextStyle");
                // The path "." hands the whole bound item to the converter instead of a single
                // property.
                paymentLabel.SetBinding(Label.TextProperty, new Binding(".", converter: FindConverter("paymentToAmountConverter")));
                paymentLabel.WidthRequest = 75d;
                grid.Children.Add(paymentLabel);

                return grid;
            }

            /// <summary>
            /// Looks in `parentValues` in order and then in application resources. The first match
            /// wins.
            /// </summary>
            private IValueConverter FindConverter(string key)
            {
                if (parentValues != null)
                {
                    foreach (var parent in parentValues)
                    {
                        // Entries that are not `VisualElement`, or that have no resources, are
                        // skipped.
                        if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var value))
                        {
                            // The cast throws if the resource found under this key is not an
                            // `IValueConverter`.
                            return (IValueConverter)value;
                        }
                    }
                }

                if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out var appValue))
                {
                    return (IValueConverter)appValue;
                }

                throw new KeyNotFoundException($"StaticResource not found for key {key}");
            }
        }
    }
}
