/*
 * Builds a refund detail card in code: a shadowed frame holding one vertical stack of headers,
 * separators, amount grids and four repeaters bound to lists under ConfirmationViewModel. Each
 * repeater gets a DataTemplate whose LoadTemplate delegate points at a loader object, so
 * BindableLayout builds a row through that loader for each item. The coupon and savings sections
 * show only when their bound flags are true.
 */
namespace Lanrovo.Mobile.Forms.Views
{
    using Lanrovo.Mobile.Forms.Effects;
    using Lanrovo.Mobile.Forms.ViewModels;
    using Lanrovo.Web.Umbraco.Mobile.ApiModels;
    using Rg.Plugins.Popup.Services;
    using Xamarin.Forms;
    using Xamarin.Forms.Internals;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SIATFullRefundDetailView : TalvabexContentView
    {
        private StackLayout ConcessionItemsRepeater;
        private StackLayout SubscriptionSavingsItemsRepeater;

        /// <summary>
        /// The repeaters' item template loaders: each builds one row with the part that holds its body.
        /// </summary>
        private abstract class ItemTemplateLoader
        {
            /// <summary>
            /// Ordered innermost first: the template, its repeater, any enclosing layouts, the
            /// frame, then this view.
            /// </summary>
            internal object[] parentValues;
            internal SIATFullRefundDetailView root;
        }

        private sealed class ConcessionItemTemplate : ItemTemplateLoader
        {
            internal object LoadDataTemplate() => CreateConcessionItemTemplate().CreateContent();
        }

        private sealed partial class CouponItemTemplate : ItemTemplateLoader
        {
        }

        private sealed class SubscriptionSavingItemTemplate : ItemTemplateLoader
        {
            /// <summary>
            /// Row building goes back to the owning view through root.
            /// </summary>
            internal object LoadDataTemplate() => root.CreateSubscriptionSavingTemplate();
        }

        private sealed class PaymentItemTemplate : ItemTemplateLoader
        {
            internal object LoadDataTemplate() => root.CreatePaymentView();
        }

        public SIATFullRefundDetailView()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            SetDynamicResource(BackgroundColorProperty, "backgroundColor");

            var frame = new Frame { CornerRadius = 4f };
            frame.SetDynamicResource(BackgroundColorProperty, "cardBackgroundColor");
            frame.Effects.Add(new ViewShadowEffect());

            var content = new StackLayout { Spacing = 0d };

            var refundHeaderLabel = new Label
            {
                Margin = new Thickness(0d, 15d, 0d, 15d),
                LineBreakMode = LineBreakMode.WordWrap
            };
            refundHeaderLabel.SetDynamicResource(StyleProperty, "sectionHeaderStyle");
            refundHeaderLabel.SetBinding(Label.TextProperty, "RefundHeaderDateString");
            refundHeaderLabel.VerticalTextAlignment = TextAlignment.Start;
            content.Children.Add(refundHeaderLabel);
            content.Children.Add(new SeparatorLine());

            var orderHeaderLabel = new Label { Margin = new Thickness(0d, 15d, 0d, 15d) };
            orderHeaderLabel.SetDynamicResource(StyleProperty, "tl_HeaderStyle");
            orderHeaderLabel.Text = "Food & Drink Order";
            content.Children.Add(orderHeaderLabel);

            ConcessionItemsRepeater = new StackLayout { StyleId = "ConcessionItemsRepeater" };
            ConcessionItemsRepeater.SetBinding(BindableLayout.ItemsSourceProperty, "ConfirmationViewModel.OriginalConcessionItems");
            ConcessionItemsRepeater.Spacing = 5d;
            var concessionItemTemplate = new DataTemplate();
            var concessionItemLoader = new ConcessionItemTemplate
            {
                parentValues = new object[] { concessionItemTemplate, ConcessionItemsRepeater, content, frame, this },
                root = this
            };
            ((IDataTemplate)concessionItemTemplate).LoadTemplate = concessionItemLoader.LoadDataTemplate;
            ConcessionItemsRepeater.SetValue(BindableLayout.ItemTemplateProperty, concessionItemTemplate);
            content.Children.Add(ConcessionItemsRepeater);

            content.Children.Add(new SeparatorLine { Margin = new Thickness(0d, 20d, 0d, 20d) });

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
            taxLabel.SetDynamicResource(StyleProperty, "tl_DescriptionHeader16Style");
            taxLabel.Text = "Tax";
            taxLabel.VerticalTextAlignment = TextAlignment.Center;
            taxGrid.Children.Add(taxLabel);

            var taxAmountLabel = new Label();
            Grid.SetRow(taxAmountLabel, 0);
            Grid.SetColumn(taxAmountLabel, 1);
            taxAmountLabel.SetDynamicResource(StyleProperty, "smallTextStyle");
            taxAmountLabel.SetBinding(Label.TextProperty, "TaxAmountString");
            taxAmountLabel.VerticalTextAlignment = TextAlignment.Center;
            taxGrid.Children.Add(taxAmountLabel);
            content.Children.Add(taxGrid);

            content.Children.Add(new SeparatorLine { Margin = new Thickness(0d, 20d, 0d, 20d) });

            var deliveryFeeGrid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto }
                },
                ColumnSpacing = 0d
            };
            deliveryFeeGrid.SetBinding(IsVisibleProperty, "ConfirmationViewModel.ShowConcessionsDeliveryFee");
            deliveryFeeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            deliveryFeeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            deliveryFeeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            deliveryFeeGrid.RowSpacing = 0d;

            var deliveryFeeLabel = new Label
            {
                FontSize = 16d,
                LineBreakMode = LineBreakMode.WordWrap
            };
            Grid.SetRow(deliveryFeeLabel, 0);
            Grid.SetColumn(deliveryFeeLabel, 0);
            deliveryFeeLabel.SetDynamicResource(StyleProperty, "tl_DescriptionHeader16Style");
            deliveryFeeLabel.Text = "Concessions Delivery Fee";
            deliveryFeeGrid.Children.Add(deliveryFeeLabel);

            var deliveryFeeAmountLabel = new Label
            {
                HorizontalOptions = LayoutOptions.End,
                LineBreakMode = LineBreakMode.WordWrap
            };
            Grid.SetRow(deliveryFeeAmountLabel, 0);
            Grid.SetColumn(deliveryFeeAmountLabel, 1);
            deliveryFeeAmountLabel.SetDynamicResource(StyleProperty, "tl_Regular14Style");
            deliveryFeeAmountLabel.SetBinding(Label.TextProperty, "ConfirmationViewModel.ConcessionsDeliveryFeeString");
            deliveryFeeGrid.Children.Add(deliveryFeeAmountLabel);

            var deliveryFeeSeparator = new BoxView { Margin = new Thickness(0d, 20d, 0d, 20d) };
            Grid.SetRow(deliveryFeeSeparator, 1);
            Grid.SetColumn(deliveryFeeSeparator, 0);
            Grid.SetColumnSpan(deliveryFeeSeparator, 2);
            deliveryFeeSeparator.SetDynamicResource(BackgroundColorProperty, "separatorColor");
            deliveryFeeSeparator.HeightRequest = 1d;
            deliveryFeeSeparator.HorizontalOptions = LayoutOptions.FillAndExpand;
            deliveryFeeSeparator.VerticalOptions = LayoutOptions.Start;
            deliveryFeeGrid.Children.Add(deliveryFeeSeparator);
            content.Children.Add(deliveryFeeGrid);

            var totalGrid = new Grid
            {
                ColumnSpacing = 0d,
                RowSpacing = 0d,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto }
                }
            };

            var totalLabel = new Label { LineBreakMode = LineBreakMode.WordWrap };
            Grid.SetColumn(totalLabel, 0);
            totalLabel.SetDynamicResource(StyleProperty, "tl_HeaderStyle");
            totalLabel.Text = "Total";
            totalGrid.Children.Add(totalLabel);

            var totalAmountLabel = new Label { LineBreakMode = LineBreakMode.WordWrap };
            Grid.SetColumn(totalAmountLabel, 1);
            totalAmountLabel.SetDynamicResource(StyleProperty, "tl_HeaderStyle");
            totalAmountLabel.SetBinding(Label.TextProperty, "ConfirmationViewModel.PurchaseAmountString");
            totalGrid.Children.Add(totalAmountLabel);
            content.Children.Add(totalGrid);

            content.Children.Add(new SeparatorLine { Margin = new Thickness(0d, 20d, 0d, 20d) });

            var couponsSection = new StackLayout();
            couponsSection.SetBinding(IsVisibleProperty, "ShowCouponInfo");

            var couponsLabel = new Label { LineBreakMode = LineBreakMode.WordWrap };
            couponsLabel.SetDynamicResource(StyleProperty, "tl_HeaderEmphasizedStyle");
            couponsLabel.Text = "Coupons";
            couponsSection.Children.Add(couponsLabel);

            var couponsRepeater = new StackLayout();
            couponsRepeater.SetBinding(BindableLayout.ItemsSourceProperty, "ConfirmationViewModel.Coupons");
            couponsRepeater.Orientation = StackOrientation.Vertical;
            couponsRepeater.Spacing = 0d;
            var couponItemTemplate = new DataTemplate();
            var couponItemLoader = new CouponItemTemplate
            {
                parentValues = new object[] { couponItemTemplate, couponsRepeater, couponsSection, content, frame, this },
                root = this
            };
            ((IDataTemplate)couponItemTemplate).LoadTemplate = couponItemLoader.LoadDataTemplate;
            couponsRepeater.SetValue(BindableLayout.ItemTemplateProperty, couponItemTemplate);
            couponsSection.Children.Add(couponsRepeater);
            couponsSection.Children.Add(new SeparatorLine { Margin = new Thickness(0d, 20d, 0d, 0d) });
            content.Children.Add(couponsSection);

            var savingsSection = new StackLayout();
            savingsSection.SetBinding(IsVisibleProperty, "ConfirmationViewModel.ShowSubscriptionSavings");

            var savingsLabel = new Label
            {
                Margin = new Thickness(0d, 20d, 0d, 0d),
                LineBreakMode = LineBreakMode.WordWrap
            };
            savingsLabel.SetDynamicResource(StyleProperty, "tl_HeaderEmphasizedStyle");
            savingsLabel.Text = "Movie Club Savings";
            savingsSection.Children.Add(savingsLabel);

            SubscriptionSavingsItemsRepeater = new StackLayout { StyleId = "SubscriptionSavingsItemsRepeater" };
            SubscriptionSavingsItemsRepeater.SetBinding(BindableLayout.ItemsSourceProperty, "ConfirmationViewModel.Confirmation.SubscriptionsSavings");
            SubscriptionSavingsItemsRepeater.Spacing = 5d;
            var savingItemTemplate = new DataTemplate();
            var savingItemLoader = new SubscriptionSavingItemTemplate
            {
                parentValues = new object[] { savingItemTemplate, SubscriptionSavingsItemsRepeater, savingsSection, content, frame, this },
                root = this
            };
            ((IDataTemplate)savingItemTemplate).LoadTemplate = savingItemLoader.LoadDataTemplate;
            SubscriptionSavingsItemsRepeater.SetValue(BindableLayout.ItemTemplateProperty, savingItemTemplate);
            savingsSection.Children.Add(SubscriptionSavingsItemsRepeater);
            savingsSection.Children.Add(new SeparatorLine { Margin = new Thickness(0d, 20d, 0d, 0d) });
            content.Children.Add(savingsSection);

            var paymentsLabel = new Label
            {
                Margin = new Thickness(0d, 20d, 0d, 0d),
                LineBreakMode = LineBreakMode.WordWrap
            };
            paymentsLabel.SetDynamicResource(StyleProperty, "tl_HeaderStyle");
            paymentsLabel.Text = "Payments";
            content.Children.Add(paymentsLabel);

            var paymentsRepeater = new StackLayout { Margin = new Thickness(0d, 10d, 0d, 20d) };
            paymentsRepeater.SetBinding(BindableLayout.ItemsSourceProperty, "ConfirmationViewModel.Confirmation.Payments");
            paymentsRepeater.Orientation = StackOrientation.Vertical;
            paymentsRepeater.Spacing = 20d;
            var paymentItemTemplate = new DataTemplate();
            var paymentItemLoader = new PaymentItemTemplate
            {
                parentValues = new object[] { paymentItemTemplate, paymentsRepeater, content, frame, this },
                root = this
            };
            ((IDataTemplate)paymentItemTemplate).LoadTemplate = paymentItemLoader.LoadDataTemplate;
            paymentsRepeater.SetValue(BindableLayout.ItemTemplateProperty, paymentItemTemplate);
            content.Children.Add(paymentsRepeater);

            var paymentsTotalGrid = new Grid
            {
                ColumnSpacing = 0d,
                RowSpacing = 0d,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto }
                }
            };

            var paymentsTotalLabel = new Label { LineBreakMode = LineBreakMode.WordWrap };
            Grid.SetColumn(paymentsTotalLabel, 0);
            paymentsTotalLabel.SetDynamicResource(StyleProperty, "smallBoldTextStyle");
            paymentsTotalLabel.Text = "Total";
            paymentsTotalGrid.Children.Add(paymentsTotalLabel);

            var paymentsTotalAmountLabel = new Label { LineBreakMode = LineBreakMode.WordWrap };
            Grid.SetColumn(paymentsTotalAmountLabel, 1);
            paymentsTotalAmountLabel.SetDynamicResource(StyleProperty, "smallBoldTextStyle");
            paymentsTotalAmountLabel.SetBinding(Label.TextProperty, "ConfirmationViewModel.PurchaseAmountString");
            paymentsTotalGrid.Children.Add(paymentsTotalAmountLabel);
            content.Children.Add(paymentsTotalGrid);

            frame.Content = content;
            Content = frame;
        }
    }
}
