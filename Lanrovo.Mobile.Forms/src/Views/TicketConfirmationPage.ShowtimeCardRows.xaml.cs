/*
 * Builds in code the item views used by the ticket confirmation page: one for a ticket print type
 * and one for a concession line. Each view binds by property name, so it reads from whatever item
 * view model becomes its binding context.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FFImageLoading.Forms;
using Lanrovo.Mobile.Forms.CustomElements;
using Lanrovo.Mobile.Forms.ViewModels;

namespace Lanrovo.Mobile.Forms.Views
{
	public partial class TicketConfirmationPage : TalvabexContentPage<BuyTicketsConfirmationViewModel>
	{
		// Item layout for a ticket print type: an image or a text label.
		private static View CreatePrintTypeView()
		{
			var layout = new StackLayout
			{
				MinimumHeightRequest = 23
			};

			var image = new CachedImage
			{
				Aspect = Aspect.AspectFill,
				FadeAnimationEnabled = false
			};
			// The image and the label below bind to the same PrintTypeValue, while ShowImage and
			// ShowText decide which of the two is visible.
			image.SetBinding(VisualElement.IsVisibleProperty, nameof(PrintTypeViewModel.ShowImage));
			image.SetBinding(CachedImage.SourceProperty, nameof(PrintTypeViewModel.PrintTypeValue));
			layout.Children.Add(image);

			var label = new ThemeLabel
			{
				Margin = new Thickness(0),
				FontSize = 12
			};
			label.SetBinding(VisualElement.IsVisibleProperty, nameof(PrintTypeViewModel.ShowText));
			label.LabelStyle = ThemeLabelStyle.PrintType;
			label.SetBinding(Label.TextProperty, nameof(PrintTypeViewModel.PrintTypeValue));
			label.VerticalTextAlignment = TextAlignment.Center;
			layout.Children.Add(label);

			return layout;
		}

		// Item layout for a concession line in the order summary.
		private static View CreateConcessionItemView()
		{
			var label = new Label();
			// A dynamic resource, unlike a static lookup, picks up a later replacement of this
			// style entry in the resources.
			label.SetDynamicResource(VisualElement.StyleProperty, "tl_Regular14Style");
			label.SetBinding(Label.TextProperty, nameof(ConfirmationConcessionItemViewModel.FormattedLineItem));
			label.VerticalTextAlignment = TextAlignment.Start;

			return label;
		}
	}
}
