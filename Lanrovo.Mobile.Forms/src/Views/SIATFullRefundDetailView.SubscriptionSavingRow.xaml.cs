/*
 * Builds the view for one subscription saving row: a grid with the title on the left and the
 * converted amount on the right, both bound by property name to a SubscriptionsSaving context,
 * with the converter looked up on this view first and then on the application.
 */
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Views
{
	public partial class SIATFullRefundDetailView : TalvabexContentView
	{
		private View CreateSubscriptionSavingTemplate()
		{
			var grid = new Grid
			{
				ColumnSpacing = 0,
				RowSpacing = 0
			};
			// The star column takes the leftover width, so a long title wraps while the auto
			// column keeps the amount at its natural width.
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
			grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

			var titleLabel = new Label
			{
				Margin = new Thickness(0, 20, 0, 0),
				LineBreakMode = LineBreakMode.WordWrap
			};
			Grid.SetRow(titleLabel, 0);
			Grid.SetColumn(titleLabel, 0);
			titleLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_Emphasized14Style");
			titleLabel.SetBinding(Label.TextProperty, nameof(SubscriptionsSaving.Title));
			grid.Children.Add(titleLabel);

			var amountLabel = new Label
			{
				Margin = new Thickness(0, 20, 0, 0),
				HorizontalOptions = LayoutOptions.End,
				LineBreakMode = LineBreakMode.WordWrap
			};
			Grid.SetRow(amountLabel, 0);
			Grid.SetColumn(amountLabel, 1);
			amountLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_Emphasized14Style");
			// No source is set, so both bindings resolve against whatever BindingContext the
			// returned grid receives.
			amountLabel.SetBinding(Label.TextProperty, new Binding(
				nameof(SubscriptionsSaving.Amount),
				converter: (IValueConverter)FindTemplateResource("CurrencyConverter"),
				converterParameter: "P"));
			grid.Children.Add(amountLabel);

			return grid;
		}

		/// <summary>
		/// A key found in this view's own dictionary overrides the application-wide entry.
		/// </summary>
		private object FindTemplateResource(string key)
		{
			if (Resources != null && Resources.TryGetValue(key, out var value))
				return value;
			// The ResourceDictionary indexer throws KeyNotFoundException for an absent key; only a
			// missing Application.Current yields null.
			return Application.Current?.Resources[key];
		}
	}
}
