/*
 * Builds the visual tree for one payment row in code. The row is a two-column grid: the star-width
 * left column holds a horizontal stack with a payment-type label and a card-number label, and the
 * auto-width right column holds an end-aligned amount label. Both converters come from
 * FindResource, which looks in parentValues and then in application resources.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Lanrovo.Mobile.Forms.Views
{
	public partial class TicketConfirmationPurchaseView : TalvabexContentView
	{
		private sealed partial class PaymentRowLoader
		{
			internal object LoadDataTemplate ()
			{
				var column1 =	new ColumnDefinition () {Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("*")};
				var column2 =	new ColumnDefinition () {Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("Auto")};
				var grid0 =	new Grid () {ColumnSpacing = 0, RowSpacing = 0};
				var nameScope =	new NameScope ();
				// A fresh scope per call lets every generated row register PaymentLabel without a
				// duplicate-name clash.
				NameScope.SetNameScope (grid0, nameScope);
				grid0.ColumnDefinitions.Add (column1);
				grid0.ColumnDefinitions.Add (column2);

				var stack0 =	new StackLayout () { Orientation = StackOrientation.Horizontal };
				Grid.SetColumn (stack0, 0);

				var typeLabel =	new Label () { Margin = new Thickness (0, 0, 10, 0) };
				typeLabel.SetDynamicResource (VisualElement.StyleProperty, "tl_RewardDescTextStyle");
				typeLabel.SetBinding (Label.TextProperty, new Binding ("PaymentType"));
				stack0.Children.Add (typeLabel);

				var cardLabel =	new Label () { LineBreakMode = LineBreakMode.WordWrap };
				cardLabel.SetDynamicResource (VisualElement.StyleProperty, "tl_RewardDescTextStyle");
				// A missing converter key makes FindResource throw, so building the row fails.
				cardLabel.SetBinding (Label.TextProperty, new Binding ("CardNumber", converter: (IValueConverter)FindResource ("paymentCardNumberConverter")));
				stack0.Children.Add (cardLabel);
				grid0.Children.Add (stack0);

				var paymentLabel =	new Label () { HorizontalTextAlignment = TextAlignment.End, WidthRequest = 75 };
				Grid.SetColumn (paymentLabel, 1);
				nameScope.RegisterName ("PaymentLabel", paymentLabel);
				if (paymentLabel.StyleId == null)
					paymentLabel.StyleId = "PaymentLabel";
				paymentLabel.SetDynamicResource (VisualElement.StyleProperty, "tl_RewardDescTextStyle");
				// Path "." hands the whole binding context, not one property, to the converter.
				paymentLabel.SetBinding (Label.TextProperty, new Binding (".", converter: (IValueConverter)FindResource ("paymentToAmountConverter")));
				grid0.Children.Add (paymentLabel);

				return grid0;
			}

			private object FindResource (string key)
			{
				if (parentValues != null)
				{
					// The first parent in sequence order that holds the key wins; entries that are
					// not visual elements are skipped.
					foreach (var parent in parentValues)
					{
						if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue (key, out var value))
							return value;
					}
				}
				// Application resources are the last fallback before throwing.
				if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue (key, out var appValue))
					return appValue;
				throw new KeyNotFoundException ($"StaticResource not found for key {key}");
			}
		}
	}
}
