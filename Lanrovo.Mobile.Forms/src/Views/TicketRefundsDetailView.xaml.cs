/*
 * Builds one refund card for a bindable list. The card is a shadowed Frame holding a vertical
 * stack: a header date, a repeated showtime list, optional premium, delivery-fee and online-fee
 * sections, tax and total rows, and a repeated payment list. Most bindings resolve against the
 * item's BindingContext, which the card's children inherit. Each nested list gets its own
 * DataTemplate whose LoadTemplate delegate is a child loader. That loader is handed the same root
 * and an extended parentValues chain, so its resource lookups search the nearest containers first.
 */
using System.Linq;
using Lanrovo.Mobile.Forms.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Lanrovo.Mobile.Forms.Views
{
	public partial class TicketRefundsDetailView : TalvabexContentView
	{
		private sealed partial class RefundCardTemplate
		{
			/// <summary>
			/// Creates a fresh element tree on every call, so each bound item gets its own controls
			/// and name scope. The Frame is returned as object to match the
			/// IDataTemplate.LoadTemplate delegate signature. The parentValues and root fields must
			/// already be set, because WithParents, FindReference and FindStaticResource all read
			/// them during construction.
			/// </summary>
			internal object LoadDataTemplate()
			{
				var card = new Frame();
				var cardContent = new StackLayout();
				var movieRepeater = new StackLayout();

				// Attaching a new NameScope to this card keeps "MovieRepeater" unique per card, so
				// several cards built from the same template don't clash when registering the
				// name.
				var nameScope = new NameScope();
				NameScope.SetNameScope(card, nameScope);
				((INameScope)nameScope).RegisterName("MovieRepeater", movieRepeater);
				// StyleId is filled with the registered name only when nothing has set it yet, so
				// any earlier value is kept.
				if (movieRepeater.StyleId == null)
				{
					movieRepeater.StyleId = "MovieRepeater";
				}

				// SetDynamicResource keeps the color linked to the resource key, so replacing
				// "cardBackgroundColor" at runtime recolors existing cards.
				card.SetDynamicResource(VisualElement.BackgroundColorProperty, "cardBackgroundColor");
				card.CornerRadius = 4f;
				card.Effects.Add(new ViewShadowEffect());
				cardContent.Spacing = 0;

				var headerLabel = new Label
				{
					Margin = new Thickness(0, 15, 0, 15),
					LineBreakMode = LineBreakMode.WordWrap
				};
				headerLabel.SetDynamicResource(VisualElement.StyleProperty, "sectionHeaderStyle");
				// This binding does not use the item's context. Its source is the element named
				// "RefundDetailView", found from root, and its path reaches into that element's
				// BindingContext. If FindReference returns null, the binding is created without an
				// explicit source.
				headerLabel.SetBinding(Label.TextProperty, new Binding("BindingContext.RefundHeaderDateString", source: FindReference("RefundDetailView")));
				headerLabel.VerticalTextAlignment = TextAlignment.Start;
				cardContent.Children.Add(headerLabel);

				// Each entry in the item's Showtimes collection is rendered by the template below,
				// stacked with no gap.
				movieRepeater.SetBinding(BindableLayout.ItemsSourceProperty, "Showtimes");
				movieRepeater.Spacing = 0;
				var showtimeTemplate = new DataTemplate();
				var showtimeLoader = new ShowtimeItemTemplate();
				// The showtime loader's parent chain starts with its template, then movieRepeater,
				// cardContent and card, then this loader's own parents. That gives
				// FindStaticResource a nearest-first search order.
				showtimeLoader.parentValues = WithParents(showtimeTemplate, movieRepeater, cardContent, card);
				showtimeLoader.root = root;
				((IDataTemplate)showtimeTemplate).LoadTemplate = showtimeLoader.LoadDataTemplate;
				BindableLayout.SetItemTemplate(movieRepeater, showtimeTemplate);
				cardContent.Children.Add(movieRepeater);

				var headerSeparator = new BoxView { Margin = new Thickness(0, 30, 0, 0) };
				headerSeparator.SetDynamicResource(VisualElement.BackgroundColorProperty, "separatorColor");
				headerSeparator.HeightRequest = 1;
				headerSeparator.HorizontalOptions = LayoutOptions.FillAndExpand;
				headerSeparator.VerticalOptions = LayoutOptions.Start;
				cardContent.Children.Add(headerSeparator);

				// The premium section follows the pattern shared by the fee sections: a Star
				// column for the title and an Auto column for the right-aligned amount.
				// Auto-height rows stack the title, an optional description and a separator.
				var premiumGrid = new Grid
				{
					ColumnDefinitions =
					{
						new ColumnDefinition { Width = GridLength.Star },
						new ColumnDefinition { Width = GridLength.Auto }
					},
					ColumnSpacing = 0
				};
				// Binding IsVisible on the grid hides the whole section, title, description and
				// separator together, when the flag is false.
				premiumGrid.SetBinding(VisualElement.IsVisibleProperty, "ConfirmationViewModel.ShowPremiumUpcharges");
				premiumGrid.RowDefinitions = new RowDefinitionCollection
				{
					new RowDefinition { Height = GridLength.Auto },
					new RowDefinition { Height = GridLength.Auto },
					new RowDefinition { Height = GridLength.Auto }
				};
				premiumGrid.RowSpacing = 0;

				// Row 0, column 0. The Star width lets a long title wrap instead of pushing the
				// amount off screen.
				var premiumTitle = new Label();
				Grid.SetRow(premiumTitle, 0);
				Grid.SetColumn(premiumTitle, 0);
				premiumTitle.Margin = new Thickness(0, 20, 0, 0);
				premiumTitle.LineBreakMode = LineBreakMode.WordWrap;
				premiumTitle.SetDynamicResource(VisualElement.StyleProperty, "tl_DescriptionHeader16Style");
				premiumTitle.Text = "Premium Upgrades";
				premiumGrid.Children.Add(premiumTitle);

				// Row 0, column 1 with End alignment, so the amount hugs the right edge beside the
				// title.
				var premiumAmount = new Label();
				Grid.SetRow(premiumAmount, 0);
				Grid.SetColumn(premiumAmount, 1);
				premiumAmount.Margin = new Thickness(0, 20, 0, 0);
				premiumAmount.HorizontalOptions = LayoutOptions.End;
				premiumAmount.LineBreakMode = LineBreakMode.WordWrap;
				premiumAmount.SetDynamicResource(VisualElement.StyleProperty, "tl_Regular14Style");
				premiumAmount.SetBinding(Label.TextProperty, "ConfirmationViewModel.PremiumUpchargeString");
				premiumGrid.Children.Add(premiumAmount);

				// The column span of 2 lets the description run under both the title and the
				// amount.
				var premiumDescription = new Label();
				Grid.SetRow(premiumDescription, 1);
				Grid.SetColumn(premiumDescription, 0);
				Grid.SetColumnSpan(premiumDescription, 2);
				premiumDescription.Margin = new Thickness(0, 6, 0, 0);
				premiumDescription.LineBreakMode = LineBreakMode.WordWrap;
				premiumDescription.SetDynamicResource(VisualElement.StyleProperty, "tl_DescriptionTextStyle");
				premiumDescription.Text = "Upcharges apply for XD, 3D, and other premium formats.";
				premiumGrid.Children.Add(premiumDescription);

				// Occupies row 2 across both columns. The top margin of 20 separates it from the
				// description above.
				var premiumSeparator = new BoxView();
				Grid.SetRow(premiumSeparator, 2);
				Grid.SetColumn(premiumSeparator, 0);
				Grid.SetColumnSpan(premiumSeparator, 2);
				premiumSeparator.Margin = new Thickness(0, 20, 0, 0);
				premiumSeparator.SetDynamicResource(VisualElement.BackgroundColorProperty, "separatorColor");
				premiumSeparator.HeightRequest = 1;
				premiumSeparator.HorizontalOptions = LayoutOptions.FillAndExpand;
				premiumSeparator.VerticalOptions = LayoutOptions.Start;
				premiumGrid.Children.Add(premiumSeparator);
				cardContent.Children.Add(premiumGrid);

				// Coupons bound from ConfirmationViewModel render as a vertical list with no
				// spacing, placed between the premium and delivery-fee sections.
				var couponList = new StackLayout();
				couponList.SetBinding(BindableLayout.ItemsSourceProperty, "ConfirmationViewModel.Coupons");
				couponList.Orientation = StackOrientation.Vertical;
				couponList.Spacing = 0;
				var couponTemplate = new DataTemplate();
				var couponLoader = new CouponItemTemplate();
				// Same chain layout as the showtime loader, but with couponList in the layout
				// slot.
				couponLoader.parentValues = WithParents(couponTemplate, couponList, cardContent, card);
				couponLoader.root = root;
				((IDataTemplate)couponTemplate).LoadTemplate = couponLoader.LoadDataTemplate;
				BindableLayout.SetItemTemplate(couponList, couponTemplate);
				cardContent.Children.Add(couponList);

				// This section has only two rows, title/amount and a separator, because it has no
				// description line.
				var deliveryFeeGrid = new Grid
				{
					ColumnDefinitions =
					{
						new ColumnDefinition { Width = GridLength.Star },
						new ColumnDefinition { Width = GridLength.Auto }
					},
					ColumnSpacing = 0
				};
				deliveryFeeGrid.SetBinding(VisualElement.IsVisibleProperty, "ConfirmationViewModel.ShowConcessionsDeliveryFee");
				deliveryFeeGrid.RowDefinitions = new RowDefinitionCollection
				{
					new RowDefinition { Height = GridLength.Auto },
					new RowDefinition { Height = GridLength.Auto }
				};
				deliveryFeeGrid.RowSpacing = 0;

				var deliveryFeeTitle = new Label();
				Grid.SetRow(deliveryFeeTitle, 0);
				Grid.SetColumn(deliveryFeeTitle, 0);
				deliveryFeeTitle.Margin = new Thickness(0, 20, 0, 0);
				// A locally set FontSize takes precedence over any FontSize setter in the dynamic
				// style applied next.
				deliveryFeeTitle.FontSize = 16;
				deliveryFeeTitle.LineBreakMode = LineBreakMode.WordWrap;
				deliveryFeeTitle.SetDynamicResource(VisualElement.StyleProperty, "tl_DescriptionHeader16Style");
				deliveryFeeTitle.Text = "Concessions Delivery Fee";
				deliveryFeeGrid.Children.Add(deliveryFeeTitle);

				var deliveryFeeAmount = new Label();
				Grid.SetRow(deliveryFeeAmount, 0);
				Grid.SetColumn(deliveryFeeAmount, 1);
				deliveryFeeAmount.Margin = new Thickness(0, 20, 0, 0);
				deliveryFeeAmount.HorizontalOptions = LayoutOptions.End;
				deliveryFeeAmount.LineBreakMode = LineBreakMode.WordWrap;
				deliveryFeeAmount.SetDynamicResource(VisualElement.StyleProperty, "tl_Regular14Style");
				deliveryFeeAmount.SetBinding(Label.TextProperty, "ConfirmationViewModel.ConcessionsDeliveryFeeString");
				deliveryFeeGrid.Children.Add(deliveryFeeAmount);

				var deliveryFeeSeparator = new BoxView();
				Grid.SetRow(deliveryFeeSeparator, 1);
				Grid.SetColumn(deliveryFeeSeparator, 0);
				Grid.SetColumnSpan(deliveryFeeSeparator, 2);
				deliveryFeeSeparator.Margin = new Thickness(0, 20, 0, 0);
				deliveryFeeSeparator.SetDynamicResource(VisualElement.BackgroundColorProperty, "separatorColor");
				deliveryFeeSeparator.HeightRequest = 1;
				deliveryFeeSeparator.HorizontalOptions = LayoutOptions.FillAndExpand;
				deliveryFeeSeparator.VerticalOptions = LayoutOptions.Start;
				deliveryFeeGrid.Children.Add(deliveryFeeSeparator);
				cardContent.Children.Add(deliveryFeeGrid);

				// This grid adds its columns and rows one by one instead of through initializers.
				// The resulting 2-column, 3-row layout matches the premium section.
				var onlineFeeGrid = new Grid { ColumnSpacing = 0 };
				onlineFeeGrid.SetBinding(VisualElement.IsVisibleProperty, "ConfirmationViewModel.ShowOnlineFeeSubTotal");
				onlineFeeGrid.RowSpacing = 0;
				onlineFeeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
				onlineFeeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
				onlineFeeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
				onlineFeeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
				onlineFeeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

				var onlineFeeTitle = new Label();
				Grid.SetRow(onlineFeeTitle, 0);
				Grid.SetColumn(onlineFeeTitle, 0);
				onlineFeeTitle.Margin = new Thickness(0, 20, 0, 0);
				onlineFeeTitle.LineBreakMode = LineBreakMode.WordWrap;
				onlineFeeTitle.SetDynamicResource(VisualElement.StyleProperty, "tl_DescriptionHeader16Style");
				onlineFeeTitle.Text = "Online Ticket Fees";
				onlineFeeGrid.Children.Add(onlineFeeTitle);

				var onlineFeeAmount = new Label();
				Grid.SetRow(onlineFeeAmount, 0);
				Grid.SetColumn(onlineFeeAmount, 1);
				onlineFeeAmount.Margin = new Thickness(0, 20, 0, 0);
				onlineFeeAmount.HorizontalOptions = LayoutOptions.End;
				onlineFeeAmount.LineBreakMode = LineBreakMode.WordWrap;
				onlineFeeAmount.SetDynamicResource(VisualElement.StyleProperty, "tl_Regular14Style");
				onlineFeeAmount.SetBinding(Label.TextProperty, "ConfirmationViewModel.OnlineFeeSubTotalString");
				onlineFeeGrid.Children.Add(onlineFeeAmount);

				var onlineFeeDescription = new Label();
				Grid.SetRow(onlineFeeDescription, 1);
				Grid.SetColumn(onlineFeeDescription, 0);
				Grid.SetColumnSpan(onlineFeeDescription, 2);
				onlineFeeDescription.Margin = new Thickness(0, 6, 0, 0);
				onlineFeeDescription.LineBreakMode = LineBreakMode.WordWrap;
				onlineFeeDescription.SetDynamicResource(VisualElement.StyleProperty, "tl_DescriptionTextStyle");
				onlineFeeDescription.SetBinding(Label.TextProperty, "ConfirmationViewModel.OnlineFeeSubTotalDescription");
				onlineFeeGrid.Children.Add(onlineFeeDescription);

				var onlineFeeSeparator = new BoxView();
				Grid.SetRow(onlineFeeSeparator, 2);
				Grid.SetColumn(onlineFeeSeparator, 0);
				Grid.SetColumnSpan(onlineFeeSeparator, 2);
				onlineFeeSeparator.Margin = new Thickness(0, 20, 0, 0);
				onlineFeeSeparator.SetDynamicResource(VisualElement.BackgroundColorProperty, "separatorColor");
				onlineFeeSeparator.HeightRequest = 1;
				onlineFeeSeparator.HorizontalOptions = LayoutOptions.FillAndExpand;
				onlineFeeSeparator.VerticalOptions = LayoutOptions.Start;
				onlineFeeGrid.Children.Add(onlineFeeSeparator);
				cardContent.Children.Add(onlineFeeGrid);

				// Unlike the fee sections, this grid uses RowSpacing 20 for vertical gaps instead
				// of per-child margins. Rows hold tax, a separator, total and a separator, in that
				// order.
				var totalsGrid = new Grid
				{
					Margin = new Thickness(0, 20, 0, 0),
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
						new RowDefinition { Height = GridLength.Auto },
						new RowDefinition { Height = GridLength.Auto }
					},
					RowSpacing = 20
				};

				var taxTitle = new Label();
				Grid.SetRow(taxTitle, 0);
				Grid.SetColumn(taxTitle, 0);
				taxTitle.LineBreakMode = LineBreakMode.WordWrap;
				taxTitle.SetDynamicResource(VisualElement.StyleProperty, "tl_DescriptionHeader16Style");
				taxTitle.Text = "Tax";
				totalsGrid.Children.Add(taxTitle);

				var taxAmount = new Label();
				Grid.SetRow(taxAmount, 0);
				Grid.SetColumn(taxAmount, 1);
				taxAmount.HorizontalOptions = LayoutOptions.End;
				taxAmount.LineBreakMode = LineBreakMode.WordWrap;
				taxAmount.SetDynamicResource(VisualElement.StyleProperty, "tl_Regular14Style");
				// The converter is looked up when the template loads. A missing key yields a null
				// converter, and the raw value is displayed. A found value that is not an
				// IValueConverter makes the cast throw InvalidCastException.
				taxAmount.SetBinding(Label.TextProperty, new Binding("RefundConfirmation.RefundTax", converter: (IValueConverter)FindStaticResource("CurrencyConverter")));
				totalsGrid.Children.Add(taxAmount);

				// With no HorizontalOptions set, the BoxView takes the grid's default fill across
				// its two spanned columns.
				var taxSeparator = new BoxView();
				Grid.SetRow(taxSeparator, 1);
				Grid.SetColumn(taxSeparator, 0);
				Grid.SetColumnSpan(taxSeparator, 2);
				taxSeparator.SetDynamicResource(VisualElement.BackgroundColorProperty, "separatorColor");
				taxSeparator.HeightRequest = 1;
				totalsGrid.Children.Add(taxSeparator);

				// The Total label uses the heavier header style, unlike the Tax label, so the
				// total stands out.
				var totalTitle = new Label();
				Grid.SetRow(totalTitle, 2);
				Grid.SetColumn(totalTitle, 0);
				totalTitle.LineBreakMode = LineBreakMode.WordWrap;
				totalTitle.SetDynamicResource(VisualElement.StyleProperty, "tl_HeaderStyle");
				totalTitle.Text = "Total";
				totalsGrid.Children.Add(totalTitle);

				var totalAmount = new Label();
				Grid.SetRow(totalAmount, 2);
				Grid.SetColumn(totalAmount, 1);
				totalAmount.HorizontalOptions = LayoutOptions.End;
				totalAmount.LineBreakMode = LineBreakMode.WordWrap;
				totalAmount.SetDynamicResource(VisualElement.StyleProperty, "tl_HeaderStyle");
				// Same lookup as the tax row. Each call walks the parent chain again, not a cached
				// result.
				totalAmount.SetBinding(Label.TextProperty, new Binding("RefundConfirmation.RefundTotal", converter: (IValueConverter)FindStaticResource("CurrencyConverter")));
				totalsGrid.Children.Add(totalAmount);

				var totalSeparator = new BoxView();
				Grid.SetRow(totalSeparator, 3);
				Grid.SetColumn(totalSeparator, 0);
				Grid.SetColumnSpan(totalSeparator, 2);
				totalSeparator.SetDynamicResource(VisualElement.BackgroundColorProperty, "separatorColor");
				totalSeparator.HeightRequest = 1;
				totalsGrid.Children.Add(totalSeparator);
				cardContent.Children.Add(totalsGrid);

				// The payments heading is a plain child of cardContent, added after the totals
				// grid. The order of Children.Add calls is the vertical order on screen.
				var paymentsTitle = new Label
				{
					Margin = new Thickness(0, 20, 0, 0),
					LineBreakMode = LineBreakMode.WordWrap
				};
				paymentsTitle.SetDynamicResource(VisualElement.StyleProperty, "tl_HeaderStyle");
				paymentsTitle.Text = "Payments";
				cardContent.Children.Add(paymentsTitle);

				// The bottom margin of 20 pads the last payment from the card's edge. Spacing 10
				// separates the individual payments.
				var paymentList = new StackLayout { Margin = new Thickness(0, 10, 0, 20) };
				paymentList.SetBinding(BindableLayout.ItemsSourceProperty, "RefundConfirmation.Payments");
				paymentList.Orientation = StackOrientation.Vertical;
				paymentList.Spacing = 10;
				var paymentTemplate = new DataTemplate();
				var paymentLoader = new PaymentItemTemplate();
				// The payment loader receives the same root, so names resolved from it refer to
				// the same elements as in this card.
				paymentLoader.parentValues = WithParents(paymentTemplate, paymentList, cardContent, card);
				paymentLoader.root = root;
				((IDataTemplate)paymentTemplate).LoadTemplate = paymentLoader.LoadDataTemplate;
				BindableLayout.SetItemTemplate(paymentList, paymentTemplate);
				cardContent.Children.Add(paymentList);

				// Content is assigned last, after the whole subtree is built.
				card.Content = cardContent;
				return card;
			}

			/// <summary>
			/// Prepends the given elements to this loader's parentValues, keeping their order. For
			/// example, (t, list, content, card) with parents [p1, p2] gives [t, list, content,
			/// card, p1, p2]. Concat throws if parentValues is null.
			/// </summary>
			private object[] WithParents(params object[] elements)
			{
				return elements.Concat(parentValues).ToArray();
			}

			/// <summary>
			/// Returns null when root is not an Element or no element with that name is registered
			/// in its scope.
			/// </summary>
			private object FindReference(string name)
			{
				return (root as Element)?.FindByName<object>(name);
			}

			/// <summary>
			/// Resolves a static resource by walking parentValues in order and returning the first
			/// match. It then falls back to the application's resources. It returns null when there
			/// is no current Application or the key is absent everywhere.
			/// </summary>
			private object FindStaticResource(string key)
			{
				foreach (var parent in parentValues)
				{
					// Checking IsResourcesCreated before reading Resources avoids forcing an empty
					// dictionary into existence on every parent. Parents that are themselves
					// ResourceDictionary instances are searched directly. Any other parent yields
					// null and is skipped.
					var resources = parent is IResourcesProvider provider && provider.IsResourcesCreated
						? provider.Resources
						: parent as ResourceDictionary;
					if (resources != null && resources.TryGetValue(key, out var value))
					{
						return value;
					}
				}

				// The value stays null when Application.Current is null, because the
				// null-conditional skips TryGetValue.
				object applicationValue = null;
				Application.Current?.Resources.TryGetValue(key, out applicationValue);
				return applicationValue;
			}
		}
	}
}
