/*
 * Builds one payment row whose labels bind to a payment-shaped binding context. The star-width
 * left column shows payment type beside card number, and the auto-width right column shows an
 * amount converted from the whole bound object. Converters are found by key, first in this view's
 * resources, then in the application's.
 */
#pragma warning disable
namespace Lanrovo.Mobile.Forms.Views {
    using Lanrovo.Web.Umbraco.Mobile.ApiModels;
    using Xamarin.Forms;
    
    
    public partial class SIATFullRefundDetailView : TalvabexContentView {
        
        private View CreatePaymentView()
		{
			var paymentTypeLabel = new Label
			{
				Margin = new Thickness(0d, 0d, 10d, 0d)
			};
			paymentTypeLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_RewardDescTextStyle");
			paymentTypeLabel.SetBinding(Label.TextProperty, new Binding(nameof(Payment.PaymentType)));
			
			var cardNumberLabel = new Label
			{
				LineBreakMode = LineBreakMode.WordWrap
			};
			cardNumberLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_RewardDescTextStyle");
			// If the key is not found, the converter is null and the card number shows
			// unconverted.
			cardNumberLabel.SetBinding(Label.TextProperty, new Binding(nameof(Payment.CardNumber), converter: GetConverter("paymentCardNumberConverter")));
			
			var paymentStack = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				Children =
				{
					paymentTypeLabel,
					cardNumberLabel
				}
			};
			Grid.SetColumn(paymentStack, 0);
			
			var paymentLabel = new Label
			{
				StyleId = "PaymentLabel",
				HorizontalTextAlignment = TextAlignment.End
			};
			Grid.SetColumn(paymentLabel, 1);
			paymentLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_RewardDescTextStyle");
			// Path "." binds the whole context object, so the converter gets the entire payment
			// rather than one property.
			paymentLabel.SetBinding(Label.TextProperty, new Binding(".", converter: GetConverter("paymentToAmountConverter")));
			// Column 1 is Auto, so this width sets the amount column and column 0 takes the rest.
			paymentLabel.WidthRequest = 75d;
			
			var rootGrid = new Grid
			{
				ColumnSpacing = 0d,
				RowSpacing = 0d,
				ColumnDefinitions =
				{
					new ColumnDefinition { Width = GridLength.Star },
					new ColumnDefinition { Width = GridLength.Auto }
				}
			};
			rootGrid.Children.Add(paymentStack);
			rootGrid.Children.Add(paymentLabel);
			return rootGrid;
		}
        
        private IValueConverter GetConverter(string key)
		{
			object value;
			// A resource found under the key that is not an IValueConverter returns null here
			// instead of falling through to the application resources.
			if (Resources != null && Resources.TryGetValue(key, out value))
				return value as IValueConverter;
			if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
				return value as IValueConverter;
			return null;
		}
    }
}
