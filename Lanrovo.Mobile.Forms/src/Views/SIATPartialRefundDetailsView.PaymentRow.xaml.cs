/*
 * Builds, in code, a two-column row for one payment entry. The left column shows the payment type
 * beside a card number passed through a converter. The right column shows an amount converted from
 * the whole bound object. All three labels take one style by dynamic resource key.
 */
using Lanrovo.Framework;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class SIATPartialRefundDetailsView : TalvabexContentView
    {
        private const string RewardDescTextStyleKey = "tl_RewardDescTextStyle";

        /// <summary>
        /// Each call returns a new grid whose bindings resolve against its BindingContext, so one
        /// row renders whichever payment object is set there.
        /// </summary>
        private object CreatePaymentTemplate()
        {
            var grid = new Grid
            {
                ColumnSpacing = 0d,
                RowSpacing = 0d
            };
            // The star column takes the width the amount column leaves, so a long card number
            // wraps inside it rather than pushing the amount aside.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var paymentInfoLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal
            };
            Grid.SetColumn(paymentInfoLayout, 0);

            var paymentTypeLabel = new Label
            {
                Margin = new Thickness(0d, 0d, 10d, 0d)
            };
            // A dynamic resource is looked up by key and reapplied if the dictionary entry changes
            // later.
            paymentTypeLabel.SetDynamicResource(VisualElement.StyleProperty, RewardDescTextStyleKey);
            paymentTypeLabel.SetBinding(Label.TextProperty, new Binding(nameof(Payment.PaymentType)));
            paymentInfoLayout.Children.Add(paymentTypeLabel);

            var cardNumberLabel = new Label
            {
                LineBreakMode = LineBreakMode.WordWrap
            };
            cardNumberLabel.SetDynamicResource(VisualElement.StyleProperty, RewardDescTextStyleKey);
            // If the resource is not an IValueConverter, the as cast yields null and the raw value
            // is shown.
            cardNumberLabel.SetBinding(Label.TextProperty, new Binding("CardNumber",
                converter: FindStaticResource("paymentCardNumberConverter") as IValueConverter));
            paymentInfoLayout.Children.Add(cardNumberLabel);

            grid.Children.Add(paymentInfoLayout);

            var paymentLabel = new Label
            {
                StyleId = "PaymentLabel",
                HorizontalTextAlignment = TextAlignment.End
            };
            Grid.SetColumn(paymentLabel, 1);
            paymentLabel.SetDynamicResource(VisualElement.StyleProperty, RewardDescTextStyleKey);
            // The "." path binds the whole context object, so the converter gets the full payment
            // rather than one property.
            paymentLabel.SetBinding(Label.TextProperty, new Binding(".",
                converter: FindStaticResource("paymentToAmountConverter") as IValueConverter));
            paymentLabel.WidthRequest = 75d;
            grid.Children.Add(paymentLabel);

            return grid;
        }
	}
}
