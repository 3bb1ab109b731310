/*
 * Builds, in code, the row template for a list of payments and looks up the value converters its
 * bindings use. Each row is a two-column grid: the left column stretches and holds payment type
 * and card number side by side, and the right column holds an end-aligned amount. Converters are
 * looked up when each row is created, first in page resources and then in application resources.
 */
using System;
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SubscriptionConfirmationPage : TalvabexContentPage<SubscriptionConfirmationViewModel>
	{
        private DataTemplate CreatePaymentTemplate()
        {
            // The factory runs once per displayed item, so each row gets its own controls bound to
            // that item.
            return new DataTemplate(() =>
            {
                var grid = new Grid
                {
                    ColumnSpacing = 0,
                    RowSpacing = 0
                };
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

                var detailsLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal
                };
                Grid.SetColumn(detailsLayout, 0);

                var paymentTypeLabel = new Label
                {
                    Margin = new Thickness(0, 0, 10, 0)
                };
                paymentTypeLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_RewardDescTextStyle");
                paymentTypeLabel.SetBinding(Label.TextProperty, new Binding("PaymentType"));
                detailsLayout.Children.Add(paymentTypeLabel);

                var cardNumberLabel = new Label
                {
                    LineBreakMode = LineBreakMode.WordWrap
                };
                cardNumberLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_RewardDescTextStyle");
                // An unresolved key gives a null converter, so the binding has none.
                cardNumberLabel.SetBinding(Label.TextProperty, new Binding("CardNumber", converter: FindConverter("paymentCardNumberConverter")));
                detailsLayout.Children.Add(cardNumberLabel);

                grid.Children.Add(detailsLayout);

                var paymentLabel = new Label
                {
                    StyleId = "PaymentLabel",
                    HorizontalTextAlignment = TextAlignment.End
                };
                Grid.SetColumn(paymentLabel, 1);
                paymentLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_RewardDescTextStyle");
                // The "." path binds the whole item, so the converter receives the full payment
                // rather than one property.
                paymentLabel.SetBinding(Label.TextProperty, new Binding(".", converter: FindConverter("paymentToAmountConverter")));
                // Because the column is Auto, this width fixes it at 75 units and keeps amounts
                // aligned across rows.
                paymentLabel.WidthRequest = 75;
                grid.Children.Add(paymentLabel);

                return grid;
            });
        }

        private IValueConverter FindConverter(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                // A key found here ends the search even if its value is not an IValueConverter;
                // the cast then yields null and application resources are never checked.
                return value as IValueConverter;
            }

            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value as IValueConverter;
            }

            return null;
        }
    }
}
