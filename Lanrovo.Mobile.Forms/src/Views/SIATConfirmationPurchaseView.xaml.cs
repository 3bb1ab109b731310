/*
 * Builds the purchase confirmation card in code, binding the order date, concession items, tax,
 * delivery fee, totals, coupons, savings and payments to the binding context.
 */
using Lanrovo.Mobile.Forms.Effects;
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class SIATConfirmationPurchaseView : TalvabexContentView
    {
        private StackLayout ConcessionItemsRepeater;
        private StackLayout SubscriptionSavingsItemsRepeater;

        public SIATConfirmationPurchaseView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The order of the Children.Add calls sets the card's top-to-bottom order, and both totals
        /// bind to PurchaseAmountString.
        /// </summary>
        private void InitializeComponent()
        {
            SetDynamicResource(VisualElement.BackgroundColorProperty, "backgroundColor");

            var card = new Frame
            {
                CornerRadius = 4f
            };
            card.SetDynamicResource(VisualElement.BackgroundColorProperty, "cardBackgroundColor");
            card.Effects.Add(new ViewShadowEffect());

            var content = new StackLayout
            {
                Spacing = 0d
            };

            var dateLabel = new Label
            {
                Margin = new Thickness(0d, 15d, 0d, 15d),
                LineBreakMode = LineBreakMode.WordWrap
            };
            dateLabel.SetDynamicResource(VisualElement.StyleProperty, "sectionHeaderStyle");
            dateLabel.SetBinding(Label.TextProperty, "PurchaseHeaderDateString");
            dateLabel.VerticalTextAlignment = TextAlignment.Start;
            content.Children.Add(dateLabel);

            content.Children.Add(new SeparatorLine());

            var orderHeaderLabel = new Label
            {
                Margin = new Thickness(0d, 15d, 0d, 15d)
            };
            orderHeaderLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_HeaderStyle");
            orderHeaderLabel.Text = "Food & Drink Order";
            content.Children.Add(orderHeaderLabel);

            ConcessionItemsRepeater = new StackLayout
            {
                StyleId = "ConcessionItemsRepeater"
            };
            ConcessionItemsRepeater.SetBinding(BindableLayout.ItemsSourceProperty, "ConfirmationViewModel.OriginalConcessionItems");
            ConcessionItemsRepeater.Spacing = 5d;
            content.Children.Add(ConcessionItemsRepeater);

            content.Children.Add(new SeparatorLine
            {
                Margin = new Thickness(0d, 20d, 0d, 20d)
            });

            var taxGrid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto }
                },
                ColumnSpacing = 0d,
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto }
                },
                RowSpacing = 0d
            };

            var taxLabel = new Label();
            Grid.SetRow(taxLabel, 0);
            Grid.SetColumn(taxLabel, 0);
            taxLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_DescriptionHeader16Style");
            taxLabel.Text = "Tax";
            taxLabel.VerticalTextAlignment = TextAlignment.Center;
            taxGrid.Children.Add(taxLabel);

            var taxAmountLabel = new Label();
            Grid.SetRow(taxAmountLabel, 0);
            Grid.SetColumn(taxAmountLabel, 1);
            taxAmountLabel.SetDynamicResource(VisualElement.StyleProperty, "smallTextStyle");
            taxAmountLabel.SetBinding(Label.TextProperty, "TaxAmountString");
            taxAmountLabel.VerticalTextAlignment = TextAlignment.Center;
            taxGrid.Children.Add(taxAmountLabel);

            content.Children.Add(taxGrid);

            content.Children.Add(new SeparatorLine
            {
                Margin = new Thickness(0d, 20d, 0d, 20d)
            });

            var deliveryFeeGrid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto }
                },
                ColumnSpacing = 0d
            };
            deliveryFeeGrid.SetBinding(VisualElement.IsVisibleProperty, "ConfirmationViewModel.ShowConcessionsDeliveryFee");
            deliveryFeeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            deliveryFeeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            deliveryFeeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            deliveryFeeGrid.RowSpacing = 0d;

            var deliveryFeeLabel = new Label();
            Grid.SetRow(deliveryFeeLabel, 0);
            Grid.SetColumn(deliveryFeeLabel, 0);
            deliveryFeeLabel.FontSize = 16d;
            deliveryFeeLabel.LineBreakMode = LineBreakMode.WordWrap;
            deliveryFeeLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_DescriptionHeader16Style");
            deliveryFeeLabel.Text = "Concessions Delivery Fee";
            deliveryFeeGrid.Children.Add(deliveryFeeLabel);

            var deliveryFeeAmountLabel = new Label();
            Grid.SetRow(deliveryFeeAmountLabel, 0);
            Grid.SetColumn(deliveryFeeAmountLabel, 1);
            deliveryFeeAmountLabel.HorizontalOptions = LayoutOptions.End;
            deliveryFeeAmountLabel.LineBreakMode = LineBreakMode.WordWrap;
            deliveryFeeAmountLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_Regular14Style");
            deliveryFeeAmountLabel.SetBinding(Label.TextProperty, "ConfirmationViewModel.ConcessionsDeliveryFeeString");
            deliveryFeeGrid.Children.Add(deliveryFeeAmountLabel);

            var deliveryFeeSeparator = new BoxView();
            Grid.SetRow(deliveryFeeSeparator, 1);
            Grid.SetColumn(deliveryFeeSeparator, 0);
            Grid.SetColumnSpan(deliveryFeeSeparator, 2);
            deliveryFeeSeparator.Margin = new Thickness(0d, 20d, 0d, 20d);
            deliveryFeeSeparator.SetDynamicResource(VisualElement.BackgroundColorProperty, "separatorColor");
            deliveryFeeSeparator.HeightRequest = 1d;
            deliveryFeeSeparator.HorizontalOptions = LayoutOptions.FillAndExpand;
            deliveryFeeSeparator.VerticalOptions = LayoutOptions.Start;
            deliveryFeeGrid.Children.Add(deliveryFeeSeparator);

            content.Children.Add(deliveryFeeGrid);

            var totalGrid = new Grid
            {
                ColumnSpacing = 0d,
                RowSpacing = 0d
            };
            totalGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            totalGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var totalLabel = new Label();
            Grid.SetColumn(totalLabel, 0);
            totalLabel.LineBreakMode = LineBreakMode.WordWrap;
            totalLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_HeaderStyle");
            totalLabel.Text = "Total";
            totalGrid.Children.Add(totalLabel);

            var totalAmountLabel = new Label();
            Grid.SetColumn(totalAmountLabel, 1);
            totalAmountLabel.LineBreakMode = LineBreakMode.WordWrap;
            totalAmountLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_HeaderStyle");
            totalAmountLabel.SetBinding(Label.TextProperty, "ConfirmationViewModel.PurchaseAmountString");
            totalGrid.Children.Add(totalAmountLabel);

            content.Children.Add(totalGrid);

            content.Children.Add(new SeparatorLine
            {
                Margin = new Thickness(0d, 20d, 0d, 20d)
            });

            var couponsSection = new StackLayout();
            couponsSection.SetBinding(VisualElement.IsVisibleProperty, "ShowCouponInfo");

            var couponsLabel = new Label
            {
                LineBreakMode = LineBreakMode.WordWrap
            };
            couponsLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_HeaderEmphasizedStyle");
            couponsLabel.Text = "Coupons";
            couponsSection.Children.Add(couponsLabel);

            var couponsRepeater = new StackLayout();
            couponsRepeater.SetBinding(BindableLayout.ItemsSourceProperty, "ConfirmationViewModel.Coupons");
            couponsRepeater.Orientation = StackOrientation.Vertical;
            couponsRepeater.Spacing = 0d;
            couponsSection.Children.Add(couponsRepeater);

            couponsSection.Children.Add(new SeparatorLine
            {
                Margin = new Thickness(0d, 20d, 0d, 0d)
            });

            content.Children.Add(couponsSection);

            var savingsSection = new StackLayout();
            savingsSection.SetBinding(VisualElement.IsVisibleProperty, "ConfirmationViewModel.ShowSubscriptionSavings");

            var savingsLabel = new Label
            {
                Margin = new Thickness(0d, 20d, 0d, 0d),
                LineBreakMode = LineBreakMode.WordWrap
            };
            savingsLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_HeaderEmphasizedStyle");
            savingsLabel.Text = "Movie Club Savings";
            savingsSection.Children.Add(savingsLabel);

            SubscriptionSavingsItemsRepeater = new StackLayout
            {
                StyleId = "SubscriptionSavingsItemsRepeater"
            };
            SubscriptionSavingsItemsRepeater.SetBinding(BindableLayout.ItemsSourceProperty, "ConfirmationViewModel.Confirmation.SubscriptionsSavings");
            SubscriptionSavingsItemsRepeater.Spacing = 5d;
            savingsSection.Children.Add(SubscriptionSavingsItemsRepeater);

            savingsSection.Children.Add(new SeparatorLine
            {
                Margin = new Thickness(0d, 20d, 0d, 0d)
            });

            content.Children.Add(savingsSection);

            var paymentsLabel = new Label
            {
                Margin = new Thickness(0d, 20d, 0d, 0d),
                LineBreakMode = LineBreakMode.WordWrap
            };
            paymentsLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_HeaderStyle");
            paymentsLabel.Text = "Payments";
            content.Children.Add(paymentsLabel);

            var paymentsRepeater = new StackLayout
            {
                Margin = new Thickness(0d, 10d, 0d, 20d)
            };
            paymentsRepeater.SetBinding(BindableLayout.ItemsSourceProperty, "ConfirmationViewModel.Confirmation.Payments");
            paymentsRepeater.Orientation = StackOrientation.Vertical;
            paymentsRepeater.Spacing = 20d;
            content.Children.Add(paymentsRepeater);

            var paymentsTotalGrid = new Grid
            {
                ColumnSpacing = 0d,
                RowSpacing = 0d
            };
            paymentsTotalGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            paymentsTotalGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var paymentsTotalLabel = new Label();
            Grid.SetColumn(paymentsTotalLabel, 0);
            paymentsTotalLabel.LineBreakMode = LineBreakMode.WordWrap;
            paymentsTotalLabel.SetDynamicResource(VisualElement.StyleProperty, "smallBoldTextStyle");
            paymentsTotalLabel.Text = "Total";
            paymentsTotalGrid.Children.Add(paymentsTotalLabel);

            var paymentsTotalAmountLabel = new Label();
            Grid.SetColumn(paymentsTotalAmountLabel, 1);
            paymentsTotalAmountLabel.LineBreakMode = LineBreakMode.WordWrap;
            paymentsTotalAmountLabel.SetDynamicResource(VisualElement.StyleProperty, "smallBoldTextStyle");
            paymentsTotalAmountLabel.SetBinding(Label.TextProperty, "ConfirmationViewModel.PurchaseAmountString");
            paymentsTotalGrid.Children.Add(paymentsTotalAmountLabel);

            content.Children.Add(paymentsTotalGrid);

            card.Content = content;
            Content = card;
        }

    }

}
