/*
 * Builds the ticket confirmation page and, in code rather than XAML, a data template that lays out
 * one purchased showtime as a vertical card. The constructor builds the XAML-declared content and
 * then calls SendScreenView. Each view in the template binds to a path on its binding context, so
 * the card shows whatever object the template's host assigns; most names come from
 * ConfirmationShowtimeViewModel. Two nested bindable layouts repeat sub-views for print types and
 * concession items, using CreatePrintTypeView and CreateConcessionItemView as their item
 * factories.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Mobile.Common.Enums;
using Lanrovo.Mobile.Common.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
	public partial class TicketConfirmationPage : TalvabexContentPage<BuyTicketsConfirmationViewModel>
	{
		#region Constructors
		/// <summary>
		/// InitializeComponent runs first so the XAML-declared elements exist before anything else
		/// in the page runs.
		/// </summary>
		public TicketConfirmationPage()
		{
			InitializeComponent();

			SendScreenView();
		}
		#endregion

		#region Lifecycle Events

		#endregion

		#region Methods and Handlers
		private static DataTemplate CreateShowtimeTemplate()
		{
			// The factory lambda runs each time the template is instantiated, so every showtime
			// item gets its own fresh set of views and bindings.
			return new DataTemplate(() =>
			{
				var movieImage = new Image { Aspect = Aspect.AspectFill };
				// Dotted paths like this walk nested properties at runtime: the binding reads
				// Showtime and then MovieImageUrl on it, so these strings are not checked at
				// compile time.
				movieImage.SetBinding(Image.SourceProperty, "Showtime.MovieImageUrl");

				var titleLabel = new Label { FontAttributes = FontAttributes.Bold };
				titleLabel.SetBinding(Label.TextProperty, "Showtime.Title");

				var showtimeLabel = new Label();
				// nameof only supplies the property name as a string; no source is set, so the
				// binding resolves against whatever binding context the item view receives.
				showtimeLabel.SetBinding(Label.TextProperty, nameof(ConfirmationShowtimeViewModel.ShowtimeString));

				var specialInstructionsLabel = new Label();
				// Visibility and text are bound separately, so the label can hold text yet stay
				// hidden when ShowSpecialInstructions is false.
				specialInstructionsLabel.SetBinding(VisualElement.IsVisibleProperty, nameof(ConfirmationShowtimeViewModel.ShowSpecialInstructions));
				specialInstructionsLabel.SetBinding(Label.TextProperty, nameof(ConfirmationShowtimeViewModel.SpecialInstructions));

				var mapIconTap = new TapGestureRecognizer();
				mapIconTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(ConfirmationShowtimeViewModel.ShowMapCommand));
				var mapIcon = new Image();
				mapIcon.GestureRecognizers.Add(mapIconTap);

				var theaterNameLabel = new Label { FontAttributes = FontAttributes.Bold };
				theaterNameLabel.SetBinding(Label.TextProperty, "Theater.Name");

				var theaterCityStateLabel = new Label();
				theaterCityStateLabel.SetBinding(Label.TextProperty, nameof(ConfirmationShowtimeViewModel.TheaterCityState));

				var theaterTap = new TapGestureRecognizer();
				// The map icon and the whole theater row are bound to the same ShowMapCommand, so
				// a tap on either area runs it.
				theaterTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(ConfirmationShowtimeViewModel.ShowMapCommand));
				var theaterLayout = new StackLayout
				{
					Orientation = StackOrientation.Horizontal,
					Children =
					{
						mapIcon,
						new StackLayout { Children = { theaterNameLabel, theaterCityStateLabel } }
					}
				};
				theaterLayout.GestureRecognizers.Add(theaterTap);

				var calendarButton = new Button();
				calendarButton.SetBinding(Button.CommandProperty, nameof(ConfirmationShowtimeViewModel.CreateCalendarEventCommand));

				var ticketsSectionTitleLabel = new Label { FontAttributes = FontAttributes.Bold };
				ticketsSectionTitleLabel.SetBinding(Label.TextProperty, nameof(ConfirmationShowtimeViewModel.TicketsSectionTitle));

				var printTypesLayout = new StackLayout();
				// Each print type gets the badge view that the showtime card uses.
				printTypesLayout.SetBinding(BindableLayout.ItemsSourceProperty, nameof(ConfirmationShowtimeViewModel.PrintTypes));
				// Inside this nested layout, each element of PrintTypes becomes the binding
				// context of the view that CreatePrintTypeView returns.
				BindableLayout.SetItemTemplate(printTypesLayout, new DataTemplate(CreatePrintTypeView));

				var seatSummaryLabel = new Label();
				seatSummaryLabel.SetBinding(Label.TextProperty, nameof(ConfirmationShowtimeViewModel.TicketsSeatSummary));

				var changeSeatsButton = new Button();
				changeSeatsButton.SetBinding(VisualElement.IsVisibleProperty, nameof(ConfirmationShowtimeViewModel.ShowChangeSeats));
				changeSeatsButton.SetBinding(Button.CommandProperty, nameof(ConfirmationShowtimeViewModel.ChangeSeatsCommand));

				var auditoriumLabel = new Label();
				auditoriumLabel.SetBinding(VisualElement.IsVisibleProperty, nameof(ConfirmationShowtimeViewModel.IsMovie));
				auditoriumLabel.SetBinding(Label.TextProperty, nameof(ConfirmationShowtimeViewModel.AuditoriumCaption));

				var concessionCaptionLabel = new Label { FontAttributes = FontAttributes.Bold };
				concessionCaptionLabel.SetBinding(Label.TextProperty, nameof(ConfirmationShowtimeViewModel.ConcessionCaption));

				var concessionItemsLayout = new StackLayout();
				// Concession rows come from AdjustedConcessionItems, one view per element built by
				// CreateConcessionItemView.
				concessionItemsLayout.SetBinding(BindableLayout.ItemsSourceProperty, nameof(ConfirmationShowtimeViewModel.AdjustedConcessionItems));
				BindableLayout.SetItemTemplate(concessionItemsLayout, new DataTemplate(CreateConcessionItemView));

				var concessionMessageLabel = new Label();
				concessionMessageLabel.SetBinding(VisualElement.IsVisibleProperty, nameof(ConfirmationShowtimeViewModel.ShowConcessionMessage));
				concessionMessageLabel.SetBinding(Label.TextProperty, nameof(ConfirmationShowtimeViewModel.ConcessionFulfillmentMsg));

				var concessionSection = new StackLayout
				{
					Children = { concessionCaptionLabel, concessionItemsLayout, concessionMessageLabel }
				};
				// One flag hides the caption, the item list and the message together, on top of
				// the message's own ShowConcessionMessage flag.
				concessionSection.SetBinding(VisualElement.IsVisibleProperty, nameof(ConfirmationShowtimeViewModel.ShowConcessionSection));

				// The order of Children sets the top-to-bottom order of the card on screen.
				return new StackLayout
				{
					Children =
					{
						movieImage,
						titleLabel,
						showtimeLabel,
						specialInstructionsLabel,
						theaterLayout,
						calendarButton,
						ticketsSectionTitleLabel,
						printTypesLayout,
						seatSummaryLabel,
						changeSeatsButton,
						auditoriumLabel,
						concessionSection
					}
				};
			});
		}
		#endregion
	}
}
