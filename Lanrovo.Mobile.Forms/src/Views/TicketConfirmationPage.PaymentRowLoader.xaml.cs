/*
 * Builds, in code, the visual tree for one payment row: a two-column grid with a horizontal stack
 * of payment type and converted card number on the left, and an end-aligned amount label on the
 * right bound to the whole row item. Converters come from FindResource, which searches the
 * parentValues elements before the application resources.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Lanrovo.Mobile.Forms.Views
{
	public partial class TicketConfirmationPage : TalvabexContentPage<BuyTicketsConfirmationViewModel>
	{
		private sealed partial class PaymentRowLoader
		{
			internal object LoadDataTemplate()
			{
				var grid = new Grid
				{
					ColumnSpacing = 0d,
					RowSpacing = 0d
				};
				// The star column takes the remaining width, and the auto column sizes to the
				// amount label, whose WidthRequest of 75 sets it.
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

				var paymentLabel = new Label();

				var nameScope = new NameScope();
				// The grid gets its own name scope, so "PaymentLabel" resolves within this row;
				// StyleId takes the same name only when it is unset.
				NameScope.SetNameScope(grid, nameScope);
				((INameScope)nameScope).RegisterName("PaymentLabel", paymentLabel);
				if (paymentLabel.StyleId == null)
				{
					paymentLabel.StyleId = "PaymentLabel";
				}

				var paymentStack = new StackLayout
				{
					Orientation = StackOrientation.Horizontal
				};
				Grid.SetColumn(paymentStack, 0);

				var paymentTypeLabel = new Label
				{
					Margin = new Thickness(0d, 0d, 10d, 0d)
				};
				paymentTypeLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_RewardDescTextStyle");
				paymentTypeLabel.SetBinding(Label.TextProperty, new Binding("PaymentType"));
				paymentStack.Children.Add(paymentTypeLabel);

				var cardNumberLabel = new Label
				{
					LineBreakMode = LineBreakMode.WordWrap
				};
				cardNumberLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_RewardDescTextStyle");
				// If the key is found nowhere, the cast yields null and CardNumber is shown
				// without conversion.
				cardNumberLabel.SetBinding(Label.TextProperty, new Binding("CardNumber", converter: (IValueConverter)FindResource("paymentCardNumberConverter")));
				paymentStack.Children.Add(cardNumberLabel);

				grid.Children.Add(paymentStack);

				Grid.SetColumn(paymentLabel, 1);
				paymentLabel.HorizontalTextAlignment = TextAlignment.End;
				paymentLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_RewardDescTextStyle");
				// Path "." binds the row item itself, so the converter receives the whole payment
				// object rather than one property.
				paymentLabel.SetBinding(Label.TextProperty, new Binding(".", converter: (IValueConverter)FindResource("paymentToAmountConverter")));
				paymentLabel.WidthRequest = 75d;
				grid.Children.Add(paymentLabel);

				return grid;
			}

			private object FindResource(string key)
			{
				if (parentValues != null)
				{
					// The first VisualElement in parentValues order that defines the key wins, and
					// other entries are skipped.
					foreach (var value in parentValues)
					{
						if (value is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var resource))
						{
							return resource;
						}
					}
				}

				if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out var appResource))
				{
					return appResource;
				}

				return null;
			}
		}
	}
}
