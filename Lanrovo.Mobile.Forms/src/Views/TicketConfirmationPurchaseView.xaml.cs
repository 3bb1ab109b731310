/*
 * Builds a shadowed card listing a purchase's showtimes, fees, tax, savings and payments from
 * bound view-model data.
 */
using Lanrovo.Mobile.Forms.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlFilePath("Views/BuyTickets/TicketConfirmationPurchaseView.xaml")]
    public partial class TicketConfirmationPurchaseView : TalvabexContentView
    {
        /// <summary>
        /// The order in which children are added sets the on-screen order of the sections.
        /// </summary>
        private void InitializeComponent()
        {
            Label CreateLabel(string styleKey, Thickness margin, bool alignEnd = false)
            {
                var label = new Label { Margin = margin, LineBreakMode = LineBreakMode.WordWrap };
                if (alignEnd)
                {
                    label.HorizontalOptions = LayoutOptions.End;
                }
                label.SetDynamicResource(VisualElement.StyleProperty, styleKey);
                return label;
            }

            BoxView CreateSeparator(Thickness margin, bool fillWidth)
            {
                var separator = new BoxView { Margin = margin, HeightRequest = 1d };
                separator.SetDynamicResource(VisualElement.BackgroundColorProperty, "separatorColor");
                if (fillWidth)
                {
                    separator.HorizontalOptions = LayoutOptions.FillAndExpand;
                    separator.VerticalOptions = LayoutOptions.Start;
                }
                return separator;
            }

            Grid CreateGrid(int rowCount, double rowSpacing)
            {
                var grid = new Grid { ColumnSpacing = 0d, RowSpacing = rowSpacing };
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                for (var row = 0; row < rowCount; row++)
                {
                    grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                }
                return grid;
            }

            void Place(Grid grid, View view, int row, int column, int columnSpan = 1)
            {
                Grid.SetRow(view, row);
                Grid.SetColumn(view, column);
                if (columnSpan > 1)
                {
                    Grid.SetColumnSpan(view, columnSpan);
                }
                grid.Children.Add(view);
            }

            SetDynamicResource(VisualElement.BackgroundColorProperty, "backgroundColor");

            var cardFrame = new Frame { CornerRadius = 4f };
            cardFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "cardBackgroundColor");
            cardFrame.Effects.Add(new ViewShadowEffect());

            var contentLayout = new StackLayout { Spacing = 0d };

            // Header with the purchase date
            var headerLabel = CreateLabel("sectionHeaderStyle", new Thickness(0d, 15d, 0d, 15d));
            headerLabel.SetBinding(Label.TextProperty, "PurchaseHeaderDateString");
            headerLabel.VerticalTextAlignment = TextAlignment.Start;
            contentLayout.Children.Add(headerLabel);

            // Showtimes
            MovieRepeater = new StackLayout { Spacing = 0d, StyleId = "MovieRepeater" };
            MovieRepeater.SetBinding(BindableLayout.ItemsSourceProperty, "ConfirmationViewModel.Showtimes");
            var showtimeTemplate = new DataTemplate();
            var showtimeTemplateLoader = new ShowtimeItemTemplate
            {
                parentValues = new object[] { showtimeTemplate, MovieRepeater, contentLayout, cardFrame, this },
                root = this
            };
            ((IDataTemplate)showtimeTemplate).LoadTemplate = showtimeTemplateLoader.LoadDataTemplate;
            BindableLayout.SetItemTemplate(MovieRepeater, showtimeTemplate);
            contentLayout.Children.Add(MovieRepeater);

            contentLayout.Children.Add(CreateSeparator(new Thickness(0d, 30d, 0d, 0d), true));

            // Premium upcharges
            var premiumGrid = CreateGrid(3, 0d);
            premiumGrid.SetBinding(VisualElement.IsVisibleProperty, "ConfirmationViewModel.ShowPremiumUpcharges");

            var premiumTitleLabel = CreateLabel("tl_DescriptionHeader16Style", new Thickness(0d, 20d, 0d, 0d));
            premiumTitleLabel.Text = "Premium Upgrades";
            Place(premiumGrid, premiumTitleLabel, 0, 0);

            var premiumAmountLabel = CreateLabel("tl_Regular14Style", new Thickness(0d, 20d, 0d, 0d), true);
            premiumAmountLabel.SetBinding(Label.TextProperty, "ConfirmationViewModel.PremiumUpchargeString");
            Place(premiumGrid, premiumAmountLabel, 0, 1);

            var premiumDescriptionLabel = CreateLabel("tl_DescriptionTextStyle", new Thickness(0d, 6d, 0d, 0d));
            premiumDescriptionLabel.Text = "Upcharges apply for XD, 3D, and other premium formats.";
            Place(premiumGrid, premiumDescriptionLabel, 1, 0, 2);

            Place(premiumGrid, CreateSeparator(new Thickness(0d, 20d, 0d, 0d), true), 2, 0, 2);
            contentLayout.Children.Add(premiumGrid);

            // Coupons
            var couponsLayout = new StackLayout { Orientation = StackOrientation.Vertical, Spacing = 0d };
            couponsLayout.SetBinding(BindableLayout.ItemsSourceProperty, "ConfirmationViewModel.TicketConfirmation.Coupons");
            var couponTemplate = new DataTemplate();
            var couponTemplateLoader = new CouponItemTemplate
            {
                parentValues = new object[] { couponTemplate, couponsLayout, contentLayout, cardFrame, this },
                root = this
            };
            ((IDataTemplate)couponTemplate).LoadTemplate = couponTemplateLoader.LoadDataTemplate;
            BindableLayout.SetItemTemplate(couponsLayout, couponTemplate);
            contentLayout.Children.Add(couponsLayout);

            // Concessions delivery fee
            var deliveryFeeGrid = CreateGrid(2, 0d);
            deliveryFeeGrid.SetBinding(VisualElement.IsVisibleProperty, "ConfirmationViewModel.ShowConcessionsDeliveryFee");

            var deliveryFeeTitleLabel = CreateLabel("tl_DescriptionHeader16Style", new Thickness(0d, 20d, 0d, 0d));
            deliveryFeeTitleLabel.FontSize = 16d;
            deliveryFeeTitleLabel.SetBinding(Label.TextProperty, "ConcessionFeeMessage");
            Place(deliveryFeeGrid, deliveryFeeTitleLabel, 0, 0);

            var deliveryFeeAmountLabel = CreateLabel("tl_Regular14Style", new Thickness(0d, 20d, 0d, 0d), true);
            deliveryFeeAmountLabel.SetBinding(Label.TextProperty, "ConfirmationViewModel.ConcessionsDeliveryFeeString");
            Place(deliveryFeeGrid, deliveryFeeAmountLabel, 0, 1);

            Place(deliveryFeeGrid, CreateSeparator(new Thickness(0d, 20d, 0d, 0d), true), 1, 0, 2);
            contentLayout.Children.Add(deliveryFeeGrid);

            // Online ticket fees
            var onlineFeeGrid = CreateGrid(3, 0d);

            var onlineFeeTitleLabel = CreateLabel("tl_DescriptionHeader16Style", new Thickness(0d, 20d, 0d, 0d));
            onlineFeeTitleLabel.Text = "Online Ticket Fees";
            Place(onlineFeeGrid, onlineFeeTitleLabel, 0, 0);

            var onlineFeeAmountLabel = CreateLabel("tl_Regular14Style", new Thickness(0d, 20d, 0d, 0d), true);
            onlineFeeAmountLabel.SetBinding(Label.TextProperty, "ConfirmationViewModel.OnlineFeeSubTotalString");
            Place(onlineFeeGrid, onlineFeeAmountLabel, 0, 1);

            var onlineFeeDescriptionLabel = CreateLabel("tl_DescriptionTextStyle", new Thickness(0d, 6d, 0d, 0d));
            onlineFeeDescriptionLabel.SetBinding(Label.TextProperty, "ConfirmationViewModel.OnlineFeeSubTotalDescription");
            Place(onlineFeeGrid, onlineFeeDescriptionLabel, 1, 0, 2);

            Place(onlineFeeGrid, CreateSeparator(new Thickness(0d, 20d, 0d, 0d), true), 2, 0, 2);
            contentLayout.Children.Add(onlineFeeGrid);

            // Tax and total
            var totalsGrid = CreateGrid(4, 20d);
            totalsGrid.Margin = new Thickness(0d, 20d, 0d, 0d);

            var taxTitleLabel = CreateLabel("tl_DescriptionHeader16Style", new Thickness(0d));
            taxTitleLabel.Text = "Tax";
            Place(totalsGrid, taxTitleLabel, 0, 0);

            var currencyConverter = (IValueConverter)Application.Current.Resources["CurrencyConverter"];

            var taxAmountLabel = CreateLabel("tl_Regular14Style", new Thickness(0d), true);
            taxAmountLabel.SetBinding(Label.TextProperty, new Binding("ConfirmationViewModel.TicketConfirmation.Tax", converter: currencyConverter));
            Place(totalsGrid, taxAmountLabel, 0, 1);

            Place(totalsGrid, CreateSeparator(new Thickness(0d), false), 1, 0, 2);

            var totalTitleLabel = CreateLabel("tl_HeaderStyle", new Thickness(0d));
            totalTitleLabel.Text = "Total";
            Place(totalsGrid, totalTitleLabel, 2, 0);

            var totalAmountLabel = CreateLabel("tl_HeaderStyle", new Thickness(0d), true);
            totalAmountLabel.SetBinding(Label.TextProperty, new Binding("ConfirmationViewModel.TicketConfirmation.Amount", converter: currencyConverter));
            Place(totalsGrid, totalAmountLabel, 2, 1);

            Place(totalsGrid, CreateSeparator(new Thickness(0d), false), 3, 0, 2);
            contentLayout.Children.Add(totalsGrid);

            // Subscription savings
            var subscriptionSavingsLayout = new StackLayout();
            subscriptionSavingsLayout.SetBinding(VisualElement.IsVisibleProperty, "ConfirmationViewModel.ShowSubscriptionSavings");

            var subscriptionSavingsTitleLabel = CreateLabel("tl_HeaderEmphasizedStyle", new Thickness(0d, 20d, 0d, 0d));
            subscriptionSavingsTitleLabel.SetBinding(Label.TextProperty, "ConfirmationViewModel.SubscriptionSavingsHeaderTitle");
            subscriptionSavingsLayout.Children.Add(subscriptionSavingsTitleLabel);

            SubscriptionSavingsItemsRepeater = new StackLayout
            {
                Margin = new Thickness(0d, 10d, 0d, 0d),
                Spacing = 10d,
                StyleId = "SubscriptionSavingsItemsRepeater"
            };
            SubscriptionSavingsItemsRepeater.SetBinding(BindableLayout.ItemsSourceProperty, "ConfirmationViewModel.TicketConfirmation.SubscriptionsSavings");
            var subscriptionSavingsTemplate = new DataTemplate();
            var subscriptionSavingsTemplateLoader = new SubscriptionSavingsItemTemplate
            {
                parentValues = new object[] { subscriptionSavingsTemplate, SubscriptionSavingsItemsRepeater, subscriptionSavingsLayout, contentLayout, cardFrame, this },
                root = this
            };
            ((IDataTemplate)subscriptionSavingsTemplate).LoadTemplate = subscriptionSavingsTemplateLoader.LoadDataTemplate;
            BindableLayout.SetItemTemplate(SubscriptionSavingsItemsRepeater, subscriptionSavingsTemplate);
            subscriptionSavingsLayout.Children.Add(SubscriptionSavingsItemsRepeater);

            subscriptionSavingsLayout.Children.Add(new SeparatorLine { Margin = new Thickness(0d, 20d, 0d, 0d) });
            contentLayout.Children.Add(subscriptionSavingsLayout);

            // Discount day savings
            var discountDayLayout = new StackLayout { Margin = new Thickness(0d, 20d, 0d, 0d) };
            discountDayLayout.SetBinding(VisualElement.IsVisibleProperty, "ConfirmationViewModel.ShowDiscountDaySavings");

            var discountDayGrid = CreateGrid(2, 0d);

            var discountDayTitleLabel = CreateLabel("tl_Emphasized14Style", new Thickness(0d));
            discountDayTitleLabel.SetBinding(Label.TextProperty, "ConfirmationViewModel.DiscountDaySavingsTitle");
            Place(discountDayGrid, discountDayTitleLabel, 0, 0);

            var discountDayAmountLabel = CreateLabel("tl_Emphasized14Style", new Thickness(0d), true);
            discountDayAmountLabel.SetBinding(Label.TextProperty, new Binding("ConfirmationViewModel.TicketConfirmation.DiscountDaySavingsAmount", converter: currencyConverter, converterParameter: "P"));
            Place(discountDayGrid, discountDayAmountLabel, 0, 1);

            discountDayLayout.Children.Add(discountDayGrid);
            discountDayLayout.Children.Add(new SeparatorLine { Margin = new Thickness(0d, 20d, 0d, 0d) });
            contentLayout.Children.Add(discountDayLayout);

            // Payments
            var paymentsTitleLabel = CreateLabel("tl_HeaderStyle", new Thickness(0d, 20d, 0d, 0d));
            paymentsTitleLabel.Text = "Payments";
            contentLayout.Children.Add(paymentsTitleLabel);

            var paymentsLayout = new StackLayout
            {
                Margin = new Thickness(0d, 10d, 0d, 20d),
                Orientation = StackOrientation.Vertical,
                Spacing = 10d
            };
            paymentsLayout.SetBinding(BindableLayout.ItemsSourceProperty, "ConfirmationViewModel.TicketConfirmation.Payments");
            var paymentTemplate = new DataTemplate();
            var paymentTemplateLoader = new PaymentItemTemplate
            {
                parentValues = new object[] { paymentTemplate, paymentsLayout, contentLayout, cardFrame, this },
                root = this
            };
            ((IDataTemplate)paymentTemplate).LoadTemplate = paymentTemplateLoader.LoadDataTemplate;
            BindableLayout.SetItemTemplate(paymentsLayout, paymentTemplate);
            contentLayout.Children.Add(paymentsLayout);

            // Purchase total
            var purchaseTotalGrid = CreateGrid(0, 0d);
            purchaseTotalGrid.Margin = new Thickness(0d, 20d, 0d, 0d);

            var purchaseTotalTitleLabel = CreateLabel("smallBoldTextStyle", new Thickness(0d));
            purchaseTotalTitleLabel.Text = "Total";
            Place(purchaseTotalGrid, purchaseTotalTitleLabel, 0, 0);

            var purchaseTotalAmountLabel = CreateLabel("smallBoldTextStyle", new Thickness(0d));
            purchaseTotalAmountLabel.SetBinding(Label.TextProperty, "ConfirmationViewModel.PurchaseAmountString");
            Place(purchaseTotalGrid, purchaseTotalAmountLabel, 0, 1);

            contentLayout.Children.Add(purchaseTotalGrid);

            cardFrame.Content = contentLayout;
            Content = cardFrame;
        }
    }
}
