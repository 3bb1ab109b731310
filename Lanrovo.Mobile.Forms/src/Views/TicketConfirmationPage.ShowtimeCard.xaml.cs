/*
 * Builds the view tree for one showtime card on the ticket confirmation page and returns its root
 * `Frame`. The frame holds a vertical stack of three grids: showtime details, tickets, and
 * concessions. Most bindings use plain paths, so they resolve against whatever binding context the
 * card receives. Calendar visibility is the one exception: it reads `PurchaseCompletion` from
 * `root`'s binding context. The print-type and concession lists each get a nested `DataTemplate`
 * whose loader receives the chain of enclosing objects, this loader's own `parentValues` after
 * them, and the same `root`.
 */
using System.Linq;
using Lanrovo.Mobile.Forms.Effects;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Views
{
	public partial class TicketConfirmationPage : global::Lanrovo.Mobile.Forms.Views.TalvabexContentPage<global::Lanrovo.Mobile.Forms.ViewModels.BuyTicketsConfirmationViewModel>
	{
		private sealed partial class ShowtimeCardLoader
		{
			/// <summary>
			/// Each call builds a complete new set of views and keeps no reference to them, so
			/// every card has its own controls and bindings. Nothing here sets a binding context;
			/// the string-path bindings resolve only once the returned frame gets one.
			/// </summary>
			internal object LoadDataTemplate()
			{
				// All the containers are created up front because the name-scope registration and
				// the nested loaders' `parentValues` arrays refer to them before they are filled.
				var cardFrame = new Frame();
				var contentStack = new StackLayout();
				var showtimeGrid = new Grid();
				var ticketsGrid = new Grid();
				var concessionGrid = new Grid();
				var concessionItemsStack = new StackLayout();

				// The scope is attached to this card's frame, so each card has its own
				// `ConcessionItemsStack` name and the same name in many cards does not collide.
				var nameScope = new global::Xamarin.Forms.Internals.NameScope();
				global::Xamarin.Forms.Internals.NameScope.SetNameScope(cardFrame, nameScope);
				((global::Xamarin.Forms.Internals.INameScope)nameScope).RegisterName("ConcessionItemsStack", concessionItemsStack);
				// An existing `StyleId` is kept; the registered name is used only when nothing set
				// one earlier.
				if (concessionItemsStack.StyleId == null)
				{
					concessionItemsStack.StyleId = "ConcessionItemsStack";
				}

				cardFrame.Margin = new Thickness(0, 20, 0, 0);
				// A dynamic resource keeps the background tied to the key `cardBackgroundColor`,
				// so a later change to that resource also updates cards that already exist.
				cardFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "cardBackgroundColor");
				cardFrame.CornerRadius = 4f;
				cardFrame.Effects.Add(new ViewShadowEffect());
				contentStack.Spacing = 0;

				// Column 0 is the 50-unit poster column and column 1 is a 15-unit gap. Column 2 is
				// the star text column, column 3 is Auto, and column 4 is the 20-unit map icon
				// column. Text rows span columns 2 to 4.
				showtimeGrid.ColumnDefinitions = (ColumnDefinitionCollection)new ColumnDefinitionCollectionTypeConverter().ConvertFromInvariantString("50,15,*,Auto,20");
				showtimeGrid.ColumnSpacing = 0;
				// The six Auto rows are, in order: title, showtime, special instructions, theater,
				// calendar link, and separator. The poster spans all six.
				showtimeGrid.RowDefinitions = (RowDefinitionCollection)new RowDefinitionCollectionTypeConverter().ConvertFromInvariantString("Auto,Auto,Auto,Auto,Auto,Auto");
				showtimeGrid.RowSpacing = 0;

				// With `DownsampleToViewSize`, the image is decoded near its requested 60 by 90
				// size rather than at full resolution.
				var posterImage = new CachedImage
				{
					Aspect = Aspect.AspectFit,
					DownsampleToViewSize = true,
					HeightRequest = 90,
					HorizontalOptions = LayoutOptions.Start,
					VerticalOptions = LayoutOptions.Start,
					WidthRequest = 60
				};
				Grid.SetRow(posterImage, 0);
				Grid.SetRowSpan(posterImage, 6);
				Grid.SetColumn(posterImage, 0);
				// The same placeholder key is used while loading and after a failed load, so a
				// missing poster looks the same as one still arriving.
				posterImage.SetDynamicResource(CachedImage.ErrorPlaceholderProperty, "moviePosterPlaceholder");
				posterImage.SetDynamicResource(CachedImage.LoadingPlaceholderProperty, "moviePosterPlaceholder");
				posterImage.SetBinding(CachedImage.SourceProperty, "Showtime.MovieImageUrl");
				// All four corners are rounded by 4, which matches the frame's `CornerRadius` of
				// 4. The crop ratios are left at 0.
				posterImage.Transformations.Add(new CornersTransformation
				{
					BottomLeftCornerSize = 4,
					BottomRightCornerSize = 4,
					CornersTransformType = CornerTransformType.AllRounded,
					CropHeightRatio = 0,
					CropWidthRatio = 0,
					TopLeftCornerSize = 4,
					TopRightCornerSize = 4
				});
				showtimeGrid.Children.Add(posterImage);

				var titleLabel = new Label
				{
					HorizontalOptions = LayoutOptions.Start,
					LineBreakMode = LineBreakMode.TailTruncation,
					MaxLines = 2,
					VerticalOptions = LayoutOptions.Start
				};
				Grid.SetRow(titleLabel, 0);
				Grid.SetColumn(titleLabel, 2);
				Grid.SetColumnSpan(titleLabel, 3);
				titleLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_HeaderStyle");
				titleLabel.SetBinding(Label.TextProperty, "Showtime.Title");
				showtimeGrid.Children.Add(titleLabel);

				var showtimeLabel = new Label
				{
					Margin = new Thickness(0, 4, 0, 0),
					HorizontalOptions = LayoutOptions.Start,
					LineBreakMode = LineBreakMode.TailTruncation,
					MaxLines = 2,
					VerticalOptions = LayoutOptions.Start
				};
				Grid.SetRow(showtimeLabel, 1);
				Grid.SetColumn(showtimeLabel, 2);
				Grid.SetColumnSpan(showtimeLabel, 3);
				showtimeLabel.SetDynamicResource(VisualElement.StyleProperty, "smallTextStyle");
				showtimeLabel.SetBinding(Label.TextProperty, "ShowtimeString");
				showtimeGrid.Children.Add(showtimeLabel);

				var specialInstructionsLabel = new Label
				{
					Margin = new Thickness(0, 4, 0, 0),
					HorizontalOptions = LayoutOptions.Start,
					LineBreakMode = LineBreakMode.TailTruncation,
					VerticalOptions = LayoutOptions.Start
				};
				Grid.SetRow(specialInstructionsLabel, 2);
				Grid.SetColumn(specialInstructionsLabel, 2);
				Grid.SetColumnSpan(specialInstructionsLabel, 3);
				// Visibility follows `ShowSpecialInstructions`, so this row shows text only when
				// the context asks for it.
				specialInstructionsLabel.SetBinding(VisualElement.IsVisibleProperty, "ShowSpecialInstructions");
				specialInstructionsLabel.SetDynamicResource(VisualElement.StyleProperty, "smallBoldTextStyle");
				specialInstructionsLabel.SetBinding(Label.TextProperty, "SpecialInstructions");
				showtimeGrid.Children.Add(specialInstructionsLabel);

				// The theater stack sits in column 2 only, leaving column 4 of the same row free
				// for the map icon.
				var theaterStack = new StackLayout { Spacing = 0 };
				Grid.SetRow(theaterStack, 3);
				Grid.SetColumn(theaterStack, 2);
				// Both the theater text and the map icon bind their taps to `ShowMapCommand`, so
				// tapping either one runs the same command.
				var theaterTap = new TapGestureRecognizer();
				theaterTap.SetBinding(TapGestureRecognizer.CommandProperty, "ShowMapCommand");
				theaterStack.GestureRecognizers.Add(theaterTap);

				var theaterNameLabel = new Label
				{
					Margin = new Thickness(0, 4, 0, 0),
					HorizontalOptions = LayoutOptions.Start,
					LineBreakMode = LineBreakMode.TailTruncation,
					MaxLines = 1,
					VerticalOptions = LayoutOptions.Start
				};
				theaterNameLabel.SetDynamicResource(VisualElement.StyleProperty, "smallTextStyle");
				theaterNameLabel.SetBinding(Label.TextProperty, "Theater.Name");
				theaterStack.Children.Add(theaterNameLabel);

				var theaterCityStateLabel = new Label
				{
					Margin = new Thickness(0, 4, 0, 0),
					HorizontalOptions = LayoutOptions.Start,
					LineBreakMode = LineBreakMode.TailTruncation,
					MaxLines = 1,
					VerticalOptions = LayoutOptions.Start
				};
				theaterCityStateLabel.SetDynamicResource(VisualElement.StyleProperty, "smallTextStyle");
				theaterCityStateLabel.SetBinding(Label.TextProperty, "TheaterCityState");
				theaterStack.Children.Add(theaterCityStateLabel);
				showtimeGrid.Children.Add(theaterStack);

				var mapImage = new Image
				{
					HeightRequest = 20,
					VerticalOptions = LayoutOptions.Start,
					WidthRequest = 20
				};
				Grid.SetRow(mapImage, 3);
				Grid.SetColumn(mapImage, 4);
				mapImage.SetDynamicResource(Image.SourceProperty, "mapImage");
				var mapTap = new TapGestureRecognizer();
				mapTap.SetBinding(TapGestureRecognizer.CommandProperty, "ShowMapCommand");
				mapImage.GestureRecognizers.Add(mapTap);
				showtimeGrid.Children.Add(mapImage);

				var calendarStack = new StackLayout();
				Grid.SetRow(calendarStack, 4);
				Grid.SetColumn(calendarStack, 2);
				Grid.SetColumnSpan(calendarStack, 3);
				// This binding's source is `root`, not the card's context, so the calendar link
				// appears according to `PurchaseCompletion` on `root`'s binding context. It does
				// not depend on any per-card value.
				calendarStack.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.PurchaseCompletion", source: root));

				var calendarLabel = new Label
				{
					Margin = new Thickness(0, 4, 0, 0),
					HorizontalOptions = LayoutOptions.Start,
					Text = "Add to Calendar",
					VerticalOptions = LayoutOptions.Start
				};
				calendarLabel.SetDynamicResource(VisualElement.StyleProperty, "smallBoldTextStyle");
				// The color is looked up in the page's resources first and falls back to the
				// application resources; the fallback indexer throws if neither defines
				// lanrovoRedColor, and the cast fails if the value is not a Color.
				calendarLabel.TextColor = (Color)(root.Resources.TryGetValue("lanrovoRedColor", out var redColor) ? redColor : Application.Current.Resources["lanrovoRedColor"]);
				// The command comes from the card's own binding context, unlike the visibility
				// binding on the enclosing stack.
				var calendarTap = new TapGestureRecognizer();
				calendarTap.SetBinding(TapGestureRecognizer.CommandProperty, "CreateCalendarEventCommand");
				calendarLabel.GestureRecognizers.Add(calendarTap);
				calendarStack.Children.Add(calendarLabel);
				showtimeGrid.Children.Add(calendarStack);

				// The separator spans all five columns in row 5, so it runs the full card width,
				// under the poster as well.
				var separator = new SeparatorLine { Margin = new Thickness(0, 20, 0, 0) };
				Grid.SetRow(separator, 5);
				Grid.SetColumn(separator, 0);
				Grid.SetColumnSpan(separator, 5);
				showtimeGrid.Children.Add(separator);
				contentStack.Children.Add(showtimeGrid);

				ticketsGrid.Margin = new Thickness(0, 10, 0, 0);
				// Auto, 15, Auto, 15, *: icon, gap, title, gap, then the print type badges in
				// the star column 4, which absorbs the remaining width.
				ticketsGrid.ColumnDefinitions = (ColumnDefinitionCollection)new ColumnDefinitionCollectionTypeConverter().ConvertFromInvariantString("Auto,15,Auto,15,*");
				ticketsGrid.ColumnSpacing = 0;
				// Four Auto rows: title with badges, seat summary, the "Change Seats" link, and
				// auditorium caption.
				ticketsGrid.RowDefinitions = (RowDefinitionCollection)new RowDefinitionCollectionTypeConverter().ConvertFromInvariantString("Auto,Auto,Auto,Auto");
				ticketsGrid.RowSpacing = 0;

				// The ticket icon has no size request, so the Auto column 0 takes the icon's
				// natural width.
				var ticketImage = new Image { VerticalOptions = LayoutOptions.Start };
				Grid.SetRow(ticketImage, 0);
				Grid.SetColumn(ticketImage, 0);
				ticketImage.SetDynamicResource(Image.SourceProperty, "ticketConfirmationImage");
				ticketsGrid.Children.Add(ticketImage);

				var ticketsTitleLabel = new Label
				{
					LineBreakMode = LineBreakMode.WordWrap,
					VerticalOptions = LayoutOptions.Center,
					VerticalTextAlignment = TextAlignment.Start
				};
				Grid.SetRow(ticketsTitleLabel, 0);
				Grid.SetColumn(ticketsTitleLabel, 2);
				ticketsTitleLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_DescriptionHeader16Style");
				ticketsTitleLabel.SetBinding(Label.TextProperty, "TicketsSectionTitle");
				ticketsGrid.Children.Add(ticketsTitleLabel);

				var printTypesStack = new StackLayout { Orientation = StackOrientation.Horizontal };
				Grid.SetRow(printTypesStack, 0);
				// Column 4 is the star column, so the badges start after the gap following the
				// title and take the remaining width.
				Grid.SetColumn(printTypesStack, 4);
				// Each entry in `PrintTypes` becomes one horizontal child, built from the nested
				// template set up below.
				printTypesStack.SetBinding(BindableLayout.ItemsSourceProperty, "PrintTypes");
				var printTypesTemplate = new DataTemplate();
				// The ancestry array lists the nearest container first: template, stack, grid,
				// content stack, then frame, followed by this loader's own `parentValues`. The
				// nested loader therefore sees the whole chain from innermost to outermost, and
				// `root` is passed through unchanged.
				var printTypeLoader = new PrintTypeLoader
				{
					parentValues = new object[] { printTypesTemplate, printTypesStack, ticketsGrid, contentStack, cardFrame }.Concat(parentValues).ToArray(),
					root = root
				};
				((global::Xamarin.Forms.Internals.IDataTemplate)printTypesTemplate).LoadTemplate = printTypeLoader.LoadDataTemplate;
				// `LoadTemplate` is already assigned at this point, so the template can build
				// badges as soon as items arrive.
				BindableLayout.SetItemTemplate(printTypesStack, printTypesTemplate);
				ticketsGrid.Children.Add(printTypesStack);

				var seatSummaryLabel = new Label
				{
					Margin = new Thickness(0, 4, 0, 0),
					VerticalTextAlignment = TextAlignment.Start
				};
				Grid.SetRow(seatSummaryLabel, 1);
				Grid.SetColumn(seatSummaryLabel, 2);
				Grid.SetColumnSpan(seatSummaryLabel, 3);
				seatSummaryLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_Regular14Style");
				seatSummaryLabel.SetBinding(Label.TextProperty, "TicketsSeatSummary");
				ticketsGrid.Children.Add(seatSummaryLabel);

				var changeSeatsLabel = new Label
				{
					Margin = new Thickness(0, 4, 0, 0),
					FontSize = 14,
					Text = "Change Seats",
					VerticalTextAlignment = TextAlignment.Start
				};
				Grid.SetRow(changeSeatsLabel, 2);
				Grid.SetColumn(changeSeatsLabel, 2);
				Grid.SetColumnSpan(changeSeatsLabel, 3);
				// The link is shown only when `ShowChangeSeats` is true. Its tap runs
				// `ChangeSeatsCommand` from the card's context.
				changeSeatsLabel.SetBinding(VisualElement.IsVisibleProperty, "ShowChangeSeats");
				changeSeatsLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_CTATextStyle");
				var changeSeatsTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
				changeSeatsTap.SetBinding(TapGestureRecognizer.CommandProperty, "ChangeSeatsCommand");
				changeSeatsLabel.GestureRecognizers.Add(changeSeatsTap);
				ticketsGrid.Children.Add(changeSeatsLabel);

				var auditoriumLabel = new Label
				{
					Margin = new Thickness(0, 4, 0, 0),
					VerticalTextAlignment = TextAlignment.Start
				};
				Grid.SetRow(auditoriumLabel, 3);
				Grid.SetColumn(auditoriumLabel, 2);
				Grid.SetColumnSpan(auditoriumLabel, 3);
				// The auditorium caption is shown only when `IsMovie` is true.
				auditoriumLabel.SetBinding(VisualElement.IsVisibleProperty, "IsMovie");
				auditoriumLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_Regular14Style");
				auditoriumLabel.SetBinding(Label.TextProperty, "AuditoriumCaption");
				ticketsGrid.Children.Add(auditoriumLabel);
				contentStack.Children.Add(ticketsGrid);

				concessionGrid.Margin = new Thickness(0, 20, 0, 0);
				concessionGrid.ColumnDefinitions = (ColumnDefinitionCollection)new ColumnDefinitionCollectionTypeConverter().ConvertFromInvariantString("Auto,15,*");
				concessionGrid.ColumnSpacing = 0;
				// The whole concession section hides as one unit when `ShowConcessionSection` is
				// false.
				concessionGrid.SetBinding(VisualElement.IsVisibleProperty, "ShowConcessionSection");
				concessionGrid.RowDefinitions = (RowDefinitionCollection)new RowDefinitionCollectionTypeConverter().ConvertFromInvariantString("Auto,Auto,Auto");
				// Unlike the other grids, rows here are 5 apart, which separates the caption, item
				// list and fulfillment message.
				concessionGrid.RowSpacing = 5;

				var popcornImage = new Image { VerticalOptions = LayoutOptions.Start };
				Grid.SetRow(popcornImage, 0);
				Grid.SetColumn(popcornImage, 0);
				popcornImage.SetDynamicResource(Image.SourceProperty, "popcornConfirmationImage");
				concessionGrid.Children.Add(popcornImage);

				var concessionCaptionLabel = new Label
				{
					LineBreakMode = LineBreakMode.WordWrap,
					VerticalTextAlignment = TextAlignment.Center
				};
				Grid.SetRow(concessionCaptionLabel, 0);
				Grid.SetColumn(concessionCaptionLabel, 2);
				concessionCaptionLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_DescriptionHeader16Style");
				concessionCaptionLabel.SetBinding(Label.TextProperty, "ConcessionCaption");
				concessionGrid.Children.Add(concessionCaptionLabel);

				Grid.SetRow(concessionItemsStack, 1);
				Grid.SetColumn(concessionItemsStack, 2);
				// Concession rows come from `AdjustedConcessionItems`. They are built per item by
				// `ConcessionItemLoader`, with the same ancestry pattern as the print-type badges
				// but with `concessionGrid` in the chain.
				concessionItemsStack.SetBinding(BindableLayout.ItemsSourceProperty, "AdjustedConcessionItems");
				var concessionItemTemplate = new DataTemplate();
				var concessionItemLoader = new ConcessionItemLoader
				{
					parentValues = new object[] { concessionItemTemplate, concessionItemsStack, concessionGrid, contentStack, cardFrame }.Concat(parentValues).ToArray(),
					root = root
				};
				((global::Xamarin.Forms.Internals.IDataTemplate)concessionItemTemplate).LoadTemplate = concessionItemLoader.LoadDataTemplate;
				BindableLayout.SetItemTemplate(concessionItemsStack, concessionItemTemplate);
				concessionGrid.Children.Add(concessionItemsStack);

				var concessionMessageLabel = new Label
				{
					LineBreakMode = LineBreakMode.WordWrap,
					VerticalTextAlignment = TextAlignment.Center
				};
				Grid.SetRow(concessionMessageLabel, 2);
				Grid.SetColumn(concessionMessageLabel, 2);
				// The fulfillment message in row 2 appears only when `ShowConcessionMessage` is
				// true.
				concessionMessageLabel.SetBinding(VisualElement.IsVisibleProperty, "ShowConcessionMessage");
				concessionMessageLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_EventInfoBoldStyle");
				concessionMessageLabel.SetBinding(Label.TextProperty, "ConcessionFulfillmentMsg");
				concessionGrid.Children.Add(concessionMessageLabel);
				contentStack.Children.Add(concessionGrid);

				// The content stack is attached last and the frame is returned. The frame is the
				// root of the tree and carries the name scope.
				cardFrame.Content = contentStack;
				return cardFrame;
			}
		}
	}
}
