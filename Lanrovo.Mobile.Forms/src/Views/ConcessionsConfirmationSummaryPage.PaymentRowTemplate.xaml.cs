/*
 * Builds, in code, the visual tree for one payment row: a two-column grid with a star-width left
 * column holding a horizontal stack of payment type and card number labels, and an auto-width
 * right column holding a right-aligned amount label. Converters are looked up by key through
 * FindStaticResource, which searches the loader's parentValues resource dictionaries in order and
 * then falls back to the application resources.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class ConcessionsConfirmationSummaryPage : TalvabexContentPage<Lanrovo.Mobile.Forms.ViewModels.BuyConcessionsConfirmationViewModel>
    {
        private sealed partial class PaymentRowLoader
        {
            internal object LoadDataTemplate()
            {
                Grid grid = new Grid
                {
                    ColumnSpacing = 0,
                    RowSpacing = 0
                };
                // The name scope lets the amount label be found by the name "PaymentLabel" within
                // this row's tree.
                NameScope nameScope = new NameScope();
                NameScope.SetNameScope(grid, nameScope);
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

                StackLayout details = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal
                };
                Grid.SetColumn(details, 0);

                Label paymentTypeLabel = new Label
                {
                    Margin = new Thickness(0, 0, 10, 0)
                };
                paymentTypeLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_RewardDescTextStyle");
                paymentTypeLabel.SetBinding(Label.TextProperty, new Binding("PaymentType"));
                details.Children.Add(paymentTypeLabel);

                Label cardNumberLabel = new Label
                {
                    LineBreakMode = LineBreakMode.WordWrap
                };
                cardNumberLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_RewardDescTextStyle");
                // If no "paymentCardNumberConverter" resource is found, the as cast yields null
                // and the binding shows CardNumber without conversion.
                cardNumberLabel.SetBinding(Label.TextProperty, new Binding("CardNumber", converter: FindStaticResource("paymentCardNumberConverter") as IValueConverter));
                details.Children.Add(cardNumberLabel);

                grid.Children.Add(details);

                Label paymentLabel = new Label
                {
                    HorizontalTextAlignment = TextAlignment.End,
                    WidthRequest = 75
                };
                ((INameScope)nameScope).RegisterName("PaymentLabel", paymentLabel);
                // StyleId takes the registered name only when nothing has set it already.
                if (paymentLabel.StyleId == null)
                {
                    paymentLabel.StyleId = "PaymentLabel";
                }
                Grid.SetColumn(paymentLabel, 1);
                paymentLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_RewardDescTextStyle");
                // Path "." passes the whole row item to the converter instead of one property, so
                // the converter produces the shown amount from the entire object.
                paymentLabel.SetBinding(Label.TextProperty, new Binding(".", converter: FindStaticResource("paymentToAmountConverter") as IValueConverter));
                grid.Children.Add(paymentLabel);

                return grid;
            }

            private object FindStaticResource(string key)
            {
                object value;
                if (parentValues != null)
                {
                    foreach (object parent in parentValues)
                    {
                        // The first parent whose dictionary holds the key wins, so earlier entries
                        // shadow later ones; entries that are not VisualElements are skipped.
                        if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out value))
                        {
                            return value;
                        }
                    }
                }
                if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                {
                    return value;
                }
                // A null result here leaves the callers' converter null as well.
                return null;
            }
        }
    }
}
