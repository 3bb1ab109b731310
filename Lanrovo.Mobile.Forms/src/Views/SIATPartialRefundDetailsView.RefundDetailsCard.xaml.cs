/*
 * Builds the refund details card for the partial refund view in code, as a rounded, shadowed frame
 * inside a stack with a top margin. The card holds a date header, a repeated list of concession
 * items, tax, an optional delivery fee, the total, an optional coupons section and a payments list
 * with its own total. Every value is bound by property name against the inherited binding context,
 * so the labels stay empty until that context supplies them. Colors and styles are dynamic
 * resources, so they follow resource dictionary changes at runtime.
 */
using Lanrovo.Mobile.Forms.Converters;
using Lanrovo.Mobile.Forms.Effects;
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

#pragma warning disable CA1416

namespace Lanrovo.Mobile.Forms.Views;

public partial class SIATPartialRefundDetailsView : TalvabexContentView
{
	/// <summary>
	/// Each call builds a new, independent tree and returns its root stack, so the method can act
	/// as a factory that is called repeatedly.
	/// </summary>
	private object LoadRefundDetailsTemplate()
	{
		var root = new StackLayout { Margin = new Thickness(0, 20, 0, 0) };
		// The name scope is attached to the root so that the name registered for the concession
		// repeater resolves within this tree; without a scope on an ancestor, that registration
		// has nowhere to live.
		INameScope nameScope = new NameScope();
		NameScope.SetNameScope(root, nameScope);

		var card = new Frame { CornerRadius = 4 };
		// A dynamic resource is looked up again whenever the resource changes, unlike a one-time
		// StaticResource value.
		card.SetDynamicResource(VisualElement.BackgroundColorProperty, "cardBackgroundColor");
		card.Effects.Add(new ViewShadowEffect());

		var content = new StackLayout { Spacing = 0 };

		var headerDateLabel = new Label
		{
			Margin = new Thickness(0, 15, 0, 15),
			LineBreakMode = LineBreakMode.WordWrap,
			VerticalTextAlignment = TextAlignment.Start
		};
		headerDateLabel.SetDynamicResource(VisualElement.StyleProperty, "sectionHeaderStyle");
		// The path is resolved against the BindingContext that the card inherits from its parent,
		// not against this class directly.
		headerDateLabel.SetBinding(Label.TextProperty, "RefundHeaderDateString");
		content.Children.Add(headerDateLabel);

		content.Children.Add(new SeparatorLine());

		var orderTitleLabel = new Label
		{
			Margin = new Thickness(0, 15, 0, 15),
			Text = "Food & Drink Order"
		};
		orderTitleLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_HeaderStyle");
		content.Children.Add(orderTitleLabel);

		var concessionItemsRepeater = new StackLayout
		{
			StyleId = "ConcessionItemsRepeater",
			Spacing = 5
		};
		// StyleId and the registered name both carry the same string, so FindByName on this tree
		// returns the repeater.
		nameScope.RegisterName("ConcessionItemsRepeater", concessionItemsRepeater);
		// BindableLayout adds one child per item in ConcessionItems and rebuilds them when the
		// collection raises change notifications; a null or empty source leaves no rows.
		concessionItemsRepeater.SetBinding(BindableLayout.ItemsSourceProperty, "ConcessionItems");
		// The DataTemplate calls LoadConcessionItemTemplate once per item, and each created row
		// gets that item as its BindingContext.
		BindableLayout.SetItemTemplate(concessionItemsRepeater, new DataTemplate(LoadConcessionItemTemplate));
		content.Children.Add(concessionItemsRepeater);

		content.Children.Add(new SeparatorLine { Margin = new Thickness(0, 20, 0, 20) });

		// The star column takes all remaining width and the auto column fits the amount, so the
		// title sits on the left and the amount is pushed to the right edge.
		var taxGrid = new Grid
		{
			ColumnDefinitions =
			{
				new ColumnDefinition { Width = GridLength.Star },
				new ColumnDefinition { Width = GridLength.Auto }
			},
			ColumnSpacing = 0,
			RowDefinitions =
			{
				new RowDefinition { Height = GridLength.Auto }
			},
			RowSpacing = 0
		};

		var taxTitleLabel = new Label
		{
			Text = "Tax",
			VerticalTextAlignment = TextAlignment.Center
		};
		Grid.SetRow(taxTitleLabel, 0);
		Grid.SetColumn(taxTitleLabel, 0);
		taxTitleLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_DescriptionHeader16Style");
		taxGrid.Children.Add(taxTitleLabel);

		var taxAmountLabel = new Label { VerticalTextAlignment = TextAlignment.Center };
		Grid.SetRow(taxAmountLabel, 0);
		Grid.SetColumn(taxAmountLabel, 1);
		taxAmountLabel.SetDynamicResource(VisualElement.StyleProperty, "smallTextStyle");
		taxAmountLabel.SetBinding(Label.TextProperty, "RefundTaxAmountString");
		taxGrid.Children.Add(taxAmountLabel);

		content.Children.Add(taxGrid);

		content.Children.Add(new SeparatorLine { Margin = new Thickness(0, 20, 0, 20) });

		var deliveryFeeGrid = new Grid
		{
			ColumnDefinitions =
			{
				new ColumnDefinition { Width = GridLength.Star },
				new ColumnDefinition { Width = GridLength.Auto }
			},
			ColumnSpacing = 0,
			RowDefinitions =
			{
				new RowDefinition { Height = GridLength.Auto },
				new RowDefinition { Height = GridLength.Auto },
				new RowDefinition { Height = GridLength.Auto }
			},
			RowSpacing = 0
		};
		// Hiding the grid also hides the separator in row 1, so the fee and its divider appear or
		// vanish together.
		deliveryFeeGrid.SetBinding(VisualElement.IsVisibleProperty, "ShowConcessionsDeliveryFee");

		// A locally set FontSize takes precedence over any FontSize setter in the style applied
		// below, so this label stays at 16.
		var deliveryFeeTitleLabel = new Label
		{
			FontSize = 16,
			LineBreakMode = LineBreakMode.WordWrap,
			Text = "Concessions Delivery Fee"
		};
		Grid.SetRow(deliveryFeeTitleLabel, 0);
		Grid.SetColumn(deliveryFeeTitleLabel, 0);
		deliveryFeeTitleLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_DescriptionHeader16Style");
		deliveryFeeGrid.Children.Add(deliveryFeeTitleLabel);

		var deliveryFeeAmountLabel = new Label
		{
			HorizontalOptions = LayoutOptions.End,
			LineBreakMode = LineBreakMode.WordWrap
		};
		Grid.SetRow(deliveryFeeAmountLabel, 0);
		Grid.SetColumn(deliveryFeeAmountLabel, 1);
		deliveryFeeAmountLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_Regular14Style");
		deliveryFeeAmountLabel.SetBinding(Label.TextProperty, "ConcessionsDeliveryFeeString");
		deliveryFeeGrid.Children.Add(deliveryFeeAmountLabel);

		var deliveryFeeSeparator = new BoxView
		{
			Margin = new Thickness(0, 20, 0, 20),
			HeightRequest = 1,
			HorizontalOptions = LayoutOptions.FillAndExpand,
			VerticalOptions = LayoutOptions.Start
		};
		Grid.SetRow(deliveryFeeSeparator, 1);
		Grid.SetColumn(deliveryFeeSeparator, 0);
		// Spanning both columns lets the separator run the full card width under the title and the
		// amount.
		Grid.SetColumnSpan(deliveryFeeSeparator, 2);
		deliveryFeeSeparator.SetDynamicResource(VisualElement.BackgroundColorProperty, "separatorColor");
		deliveryFeeGrid.Children.Add(deliveryFeeSeparator);

		content.Children.Add(deliveryFeeGrid);

		// With no row definitions, both children fall into the implicit row 0.
		var totalGrid = new Grid
		{
			ColumnSpacing = 0,
			RowSpacing = 0,
			ColumnDefinitions =
			{
				new ColumnDefinition { Width = GridLength.Star },
				new ColumnDefinition { Width = GridLength.Auto }
			}
		};

		var totalTitleLabel = new Label
		{
			LineBreakMode = LineBreakMode.WordWrap,
			Text = "Total"
		};
		Grid.SetColumn(totalTitleLabel, 0);
		totalTitleLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_HeaderStyle");
		totalGrid.Children.Add(totalTitleLabel);

		var totalAmountLabel = new Label { LineBreakMode = LineBreakMode.WordWrap };
		Grid.SetColumn(totalAmountLabel, 1);
		totalAmountLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_HeaderStyle");
		// The same RefundAmountString is bound again for the payments total, so both totals always
		// show identical text.
		totalAmountLabel.SetBinding(Label.TextProperty, "RefundAmountString");
		totalGrid.Children.Add(totalAmountLabel);

		content.Children.Add(totalGrid);

		content.Children.Add(new SeparatorLine { Margin = new Thickness(0, 20, 0, 20) });

		var couponsSection = new StackLayout();
		// The whole section is hidden as one unit, including its trailing separator, when
		// ShowCouponInfo is false.
		couponsSection.SetBinding(VisualElement.IsVisibleProperty, "ShowCouponInfo");

		var couponsTitleLabel = new Label
		{
			LineBreakMode = LineBreakMode.WordWrap,
			Text = "Coupons"
		};
		couponsTitleLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_HeaderEmphasizedStyle");
		couponsSection.Children.Add(couponsTitleLabel);

		var couponsList = new StackLayout
		{
			Orientation = StackOrientation.Vertical,
			Spacing = 0
		};
		couponsList.SetBinding(BindableLayout.ItemsSourceProperty, "Coupons");
		BindableLayout.SetItemTemplate(couponsList, new DataTemplate(LoadCouponTemplate));
		couponsSection.Children.Add(couponsList);

		couponsSection.Children.Add(new SeparatorLine { Margin = new Thickness(0, 20, 0, 0) });

		content.Children.Add(couponsSection);

		var paymentsTitleLabel = new Label
		{
			Margin = new Thickness(0, 20, 0, 0),
			LineBreakMode = LineBreakMode.WordWrap,
			Text = "Payments"
		};
		paymentsTitleLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_HeaderStyle");
		content.Children.Add(paymentsTitleLabel);

		var paymentsList = new StackLayout
		{
			Margin = new Thickness(0, 10, 0, 20),
			Orientation = StackOrientation.Vertical,
			Spacing = 20
		};
		// The dotted path walks RefundConfirmation and then Payments; if RefundConfirmation is
		// null, the binding yields no source and the list has no rows.
		paymentsList.SetBinding(BindableLayout.ItemsSourceProperty, "RefundConfirmation.Payments");
		BindableLayout.SetItemTemplate(paymentsList, new DataTemplate(LoadPaymentTemplate));
		content.Children.Add(paymentsList);

		var paymentsTotalGrid = new Grid
		{
			ColumnSpacing = 0,
			RowSpacing = 0,
			ColumnDefinitions =
			{
				new ColumnDefinition { Width = GridLength.Star },
				new ColumnDefinition { Width = GridLength.Auto }
			}
		};

		var paymentsTotalTitleLabel = new Label
		{
			LineBreakMode = LineBreakMode.WordWrap,
			Text = "Total"
		};
		Grid.SetColumn(paymentsTotalTitleLabel, 0);
		paymentsTotalTitleLabel.SetDynamicResource(VisualElement.StyleProperty, "smallBoldTextStyle");
		paymentsTotalGrid.Children.Add(paymentsTotalTitleLabel);

		var paymentsTotalAmountLabel = new Label { LineBreakMode = LineBreakMode.WordWrap };
		Grid.SetColumn(paymentsTotalAmountLabel, 1);
		paymentsTotalAmountLabel.SetDynamicResource(VisualElement.StyleProperty, "smallBoldTextStyle");
		paymentsTotalAmountLabel.SetBinding(Label.TextProperty, "RefundAmountString");
		paymentsTotalGrid.Children.Add(paymentsTotalAmountLabel);

		content.Children.Add(paymentsTotalGrid);

		// The content is assigned only after every child has been added, and the card is then
		// placed in the root whose name scope covers the repeater.
		card.Content = content;
		root.Children.Add(card);
		return root;
	}

	/// <summary>
	/// The card's row templates, built by the parts that hold their bodies.
	/// </summary>
	private object LoadConcessionItemTemplate() => CreateConcessionItemView();
	/// <summary>
	/// Each coupon row invokes this once, and the object returned becomes that row, bound to its
	/// coupon item.
	/// </summary>
	private object LoadCouponTemplate() => LoadCouponDataTemplate();
	private object LoadPaymentTemplate() => CreatePaymentTemplate();
}
