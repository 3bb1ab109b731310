/*
 * Builds, in code, the views used by control templates: three error-state layouts and a gradient
 * background. Each error builder makes a Grid whose BindingContext follows the templated parent.
 * In that grid, an error view shows when ShowTryAgain is true, and a ContentPresenter binds the
 * same flag through the InverseBool resource. The gradient builder wraps a single three-stop
 * linear gradient in a GradientView.
 */
using Lanrovo.Mobile.Forms.Views;
using MagicGradients;
using MagicGradients.Xaml;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Lanrovo.Mobile.Forms
{
	public partial class App : Application
	{
		/// <summary>
		/// Looked up in Resources on every access, so the "InverseBool" entry must be registered
		/// before any builder runs.
		/// </summary>
		private IValueConverter InverseBoolConverter => (IValueConverter)Resources["InverseBool"];

		private View CreateErrorPageContent()
		{
			var grid = new Grid();
			// Binding to the templated parent's BindingContext lets the unqualified paths below,
			// such as ShowTryAgain and TryAgainCommand, resolve against the object the template is
			// applied to.
			grid.SetBinding(BindableObject.BindingContextProperty, new Binding("BindingContext", source: RelativeBindingSource.TemplatedParent));

			var presenter = new ContentPresenter();
			presenter.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowTryAgain", converter: InverseBoolConverter));
			grid.Children.Add(presenter);

			var errorView = new ErrorLoadingPageContentView();
			// Row and column 0 place the error view in the same cell as the presenter, which also
			// defaults to 0,0, so the two overlay each other.
			errorView.SetValue(Grid.ColumnProperty, 0);
			errorView.SetValue(Grid.RowProperty, 0);
			errorView.VerticalOptions = LayoutOptions.CenterAndExpand;
			errorView.SetBinding(ErrorLoadingPageContentView.HeaderProperty, new Binding("TryAgainHeaderText"));
			errorView.SetBinding(ErrorLoadingPageContentView.MessageProperty, new Binding("TryAgainHelpText"));
			errorView.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowTryAgain"));
			errorView.SetBinding(ErrorLoadingPageContentView.RetryActionCommandProperty, new Binding("TryAgainCommand"));
			errorView.Margin = new Thickness(0, 30, 0, 30);
			grid.Children.Add(errorView);

			return grid;
		}

		private View CreateInlineErrorContent()
		{
			var grid = new Grid();
			var nameScope = new NameScope();
			// The grid gets its own name scope so "inlineErrorView" can be registered for this
			// template instance.
			NameScope.SetNameScope(grid, nameScope);
			grid.SetBinding(BindableObject.BindingContextProperty, new Binding("BindingContext", source: RelativeBindingSource.TemplatedParent));

			var errorView = new ErrorLoadingView();
			((INameScope)nameScope).RegisterName("inlineErrorView", errorView);
			// An existing StyleId is kept; the name is only a fallback.
			if (errorView.StyleId == null)
			{
				errorView.StyleId = "inlineErrorView";
			}
			errorView.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowTryAgain"));
			grid.Children.Add(errorView);

			var presenter = new ContentPresenter();
			presenter.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowTryAgain", converter: InverseBoolConverter));
			grid.Children.Add(presenter);

			return grid;
		}

		private View CreateInteriorErrorContent()
		{
			var grid = new Grid();
			grid.SetBinding(BindableObject.BindingContextProperty, new Binding("BindingContext", source: RelativeBindingSource.TemplatedParent));

			var errorView = new ErrorLoadingInterior();
			errorView.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowTryAgain"));
			grid.Children.Add(errorView);

			var presenter = new ContentPresenter();
			presenter.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowTryAgain", converter: InverseBoolConverter));
			grid.Children.Add(presenter);

			return grid;
		}

		private View CreateGradientBackground()
		{
			// Invariant-culture parsing keeps "0.6" and "0.9" valid whatever the device locale.
			var offsetConverter = new OffsetTypeConverter();

			var gradient = new LinearGradient();
			gradient.SetValue(LinearGradient.AngleProperty, 45d);

			var firstStop = new GradientStop();
			// The first and last stops share one colour, and the middle stop is lighter in every
			// channel, so the colour runs dark, light, dark along the 45-degree axis.
			firstStop.SetValue(GradientStop.ColorProperty, Color.FromRgb(187, 180, 173));
			firstStop.SetValue(GradientStop.OffsetProperty, offsetConverter.ConvertFromInvariantString("0"));
			gradient.Stops.Add(firstStop);

			var middleStop = new GradientStop();
			middleStop.SetValue(GradientStop.ColorProperty, Color.FromRgb(250, 238, 227));
			middleStop.SetValue(GradientStop.OffsetProperty, offsetConverter.ConvertFromInvariantString("0.6"));
			gradient.Stops.Add(middleStop);

			var lastStop = new GradientStop();
			lastStop.SetValue(GradientStop.ColorProperty, Color.FromRgb(187, 180, 173));
			lastStop.SetValue(GradientStop.OffsetProperty, offsetConverter.ConvertFromInvariantString("0.9"));
			gradient.Stops.Add(lastStop);

			var gradients = new GradientCollection();
			gradients.Gradients.Add(gradient);

			var gradientView = new GradientView();
			gradientView.VerticalOptions = LayoutOptions.FillAndExpand;
			gradientView.SetValue(GradientView.GradientSourceProperty, gradients);

			return gradientView;
		}
	}
}
