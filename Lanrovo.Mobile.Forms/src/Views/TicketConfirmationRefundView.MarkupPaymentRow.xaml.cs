/*
 * Builds the code-only row view for one refund payment: a two-column grid with the payment type
 * and card number on the left and the amount right-aligned on the right. Every label binds to the
 * row's BindingContext, so the caller must set that to a payment.
 */
using System.Collections.Generic;
using Lanrovo.Mobile.Forms.Helpers;
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Mobile.Forms.Views;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TicketConfirmationRefundView : TalvabexContentView
	{
		private List<PaymentViewContainer> _paymentViewContainers { get; set; }
		/// <summary>
		/// Builds a new, unbound view on each call, so it can serve as a per-item template.
		/// </summary>
		private static View LoadPaymentTemplate()
		{
			var label = new Label()
			.DynamicResource(VisualElement.StyleProperty, "tl_RewardDescTextStyle")
			.Bind(Label.TextProperty, nameof(Payment.PaymentType));
			// WordWrap lets long formatted card numbers wrap within the left column instead of
			// pushing the amount column.
			var lineBreakModelLabel = new Label()
			{
				LineBreakMode = LineBreakMode.WordWrap
			}.DynamicResource(VisualElement.StyleProperty, "tl_RewardDescTextStyle")
			.Bind(Label.TextProperty, nameof(Payment.CardNumber), converter: (IValueConverter)ApplicationResourceHelper.GetResource("paymentCardNumberConverter"));
			// The "." path binds the whole payment object, so the amount converter receives the
			// full payment rather than a single property.
			var paymentLabel = new Label()
			{
				StyleId = "PaymentLabel",
				HorizontalTextAlignment = TextAlignment.End,
				WidthRequest = 75d
			}.DynamicResource(VisualElement.StyleProperty, "tl_RewardDescTextStyle")
			.Bind(Label.TextProperty, ".", converter: (IValueConverter)ApplicationResourceHelper.GetResource("paymentToAmountConverter"));

			// The star column takes whatever width the auto-sized amount column leaves.
			var grid = new Grid()
			{
				ColumnSpacing = 0,
				RowSpacing = 0,
				ColumnDefinitions =
				{
					new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) },
					new ColumnDefinition() { Width = GridLength.Auto }
				},
				Children =
				{
					new StackLayout()
					{
						Orientation = StackOrientation.Horizontal,
						Children =
						{
							label.Margins(right: 10),
							lineBreakModelLabel
						}
					}.Column(0),
					paymentLabel.Column(1)
				}
			};
			return grid;
		}
	}
}
