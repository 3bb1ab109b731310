/*
 * Builds in code the row template for subscription savings: a wrapping title beside a
 * right-aligned, currency-converted amount, both bound to a SubscriptionsSaving item.
 */
#pragma warning disable
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlFilePath("Views/Concessions/SIATConfirmationPurchaseView.xaml")]
    public partial class SIATConfirmationPurchaseView : TalvabexContentView
    {
        /// <summary>
        /// Expression-bodied, so each read creates a new DataTemplate, and each generated row looks
        /// up the converter again.
        /// </summary>
        private DataTemplate SubscriptionsSavingTemplate => new DataTemplate(() =>
        {
            var grid = new Grid { ColumnSpacing = 0, RowSpacing = 0 };
            // The Star column takes whatever width the Auto amount column leaves, so long titles
            // wrap instead of crowding the amount.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var titleLabel = new Label
            {
                Margin = new Thickness(0, 20, 0, 0),
                LineBreakMode = LineBreakMode.WordWrap
            };
            titleLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_Emphasized14Style");
            titleLabel.SetBinding(Label.TextProperty, new Binding(nameof(SubscriptionsSaving.Title)));
            grid.Children.Add(titleLabel, 0, 0);

            var amountLabel = new Label
            {
                Margin = new Thickness(0, 20, 0, 0),
                HorizontalOptions = LayoutOptions.End,
                LineBreakMode = LineBreakMode.WordWrap
            };
            amountLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_Emphasized14Style");
            // If no CurrencyConverter resource is found, the converter is null and Amount is shown
            // unconverted; "P" goes to the converter as its parameter.
            amountLabel.SetBinding(Label.TextProperty, new Binding(nameof(SubscriptionsSaving.Amount), BindingMode.Default, FindConverter("CurrencyConverter"), "P"));
            grid.Children.Add(amountLabel, 1, 0);

            return grid;
        });

        private IValueConverter FindConverter(string key)
        {
            // View resources are checked before application ones; a value under the key that is
            // not a converter returns null without trying the application.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value as IValueConverter;
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value as IValueConverter;
            return null;
        }
    }
}
#pragma warning restore
