/*
 * Builds the refund confirmation card in code. The card has a dated header, a bindable list of
 * showtimes and coupons, two optional fee rows, tax and refund totals, and a list of payments.
 * Nearly every shown value is bound, mostly under a ConfirmationViewModel path, so the
 * BindingContext must supply those properties. Static helpers create the styled labels, thin
 * separators and grid placements that the layout repeats. On appearing, the view reports a page
 * view to the tracker resolved from Container before the base handler runs.
 */
using Lanrovo.Mobile.Common;
using Lanrovo.Mobile.Forms.Effects;
using Lanrovo.Mobile.Forms.ViewModels;
using System;
using System.Collections.Generic;
using Autofac;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TicketConfirmationRefundView : TalvabexContentView
    {
        /// <summary>
        /// Gets its items from the ConfirmationViewModel.Showtimes binding set up in
        /// InitializeComponent.
        /// </summary>
        private StackLayout MovieRepeater;

        public TicketConfirmationRefundView()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            Container.Resolve<IMobileTracker>().PageView("ticket_confirmation_refund", new Dictionary<string, object>
                {
                    {
                        "source",
                        "app"
                    }
                });
            base.OnAppearing();
        }

        /// <summary>
        /// Styles and colors use SetDynamicResource, so they follow later resource changes.
        /// CurrencyConverter is read with the resource indexer, which throws if the key is absent.
        /// </summary>
        private void InitializeComponent()
        {
            SetDynamicResource(VisualElement.BackgroundColorProperty, "backgroundColor");

            var card = new Frame { CornerRadius = 4f };
            card.SetDynamicResource(VisualElement.BackgroundColorProperty, "cardBackgroundColor");
            card.Effects.Add(new ViewShadowEffect());

            var contentStack = new StackLayout { Spacing = 0d };

            var headerLabel = CreateLabel("sectionHeaderStyle", new Thickness(0, 15, 0, 15));
            headerLabel.SetBinding(Label.TextProperty, "RefundHeaderDateString");
            headerLabel.VerticalTextAlignment = TextAlignment.Start;
            contentStack.Children.Add(headerLabel);

            MovieRepeater = new StackLayout { Spacing = 0d };
            MovieRepeater.SetBinding(BindableLayout.ItemsSourceProperty, "ConfirmationViewModel.Showtimes");
            BindableLayout.SetItemTemplate(MovieRepeater, new DataTemplate(CreateShowtimeTemplate));
            contentStack.Children.Add(MovieRepeater);

            var moviesSeparator = CreateSeparator(new Thickness(0, 30, 0, 0));
            moviesSeparator.HorizontalOptions = LayoutOptions.FillAndExpand;
            moviesSeparator.VerticalOptions = LayoutOptions.Start;
            contentStack.Children.Add(moviesSeparator);

            var couponsStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 0d
            };
            couponsStack.SetBinding(BindableLayout.ItemsSourceProperty, "ConfirmationViewModel.TicketConfirmation.Coupons");
            BindableLayout.SetItemTemplate(couponsStack, new DataTemplate(CreateCouponTemplate));
            contentStack.Children.Add(couponsStack);

            contentStack.Children.Add(CreateFeeGrid(
                "ConfirmationViewModel.ShowPremiumUpcharges",
                "Premium Upgrades",
                "ConfirmationViewModel.PremiumUpchargeString",
                description => description.Text = "Upcharges apply for XD, 3D, and other premium formats."));

            contentStack.Children.Add(CreateFeeGrid(
                "ConfirmationViewModel.ShowOnlineFeeSubTotal",
                "Online Ticket Fees",
                "ConfirmationViewModel.OnlineFeeSubTotalString",
                description => description.SetBinding(Label.TextProperty, "ConfirmationViewModel.OnlineFeeSubTotalDescription")));

            var currencyConverter = (IValueConverter)Application.Current.Resources["CurrencyConverter"];

            var totalsGrid = new Grid
            {
                ColumnSpacing = 0d,
                RowSpacing = 0d
            };
            totalsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            totalsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            totalsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            totalsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            totalsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            totalsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var taxTitle = CreateLabel("tl_DescriptionHeader16Style", new Thickness(0, 20, 0, 0));
            taxTitle.Text = "Tax";
            AddToGrid(totalsGrid, taxTitle, 0, 0);

            var taxValue = CreateLabel("tl_Regular14Style", new Thickness(0, 20, 0, 0));
            taxValue.HorizontalOptions = LayoutOptions.End;
            taxValue.SetBinding(Label.TextProperty, new Binding("ConfirmationViewModel.TicketConfirmation.Tax", converter: currencyConverter));
            AddToGrid(totalsGrid, taxValue, 0, 1);

            AddToGrid(totalsGrid, CreateSeparator(new Thickness(0, 20, 0, 0)), 1, 0, 2);

            var refundTotalTitle = CreateLabel("tl_HeaderStyle", new Thickness(0, 20, 0, 0));
            refundTotalTitle.Text = "Refund Total";
            AddToGrid(totalsGrid, refundTotalTitle, 2, 0);

            var refundTotalValue = CreateLabel("tl_HeaderStyle", new Thickness(0, 20, 0, 0));
            refundTotalValue.HorizontalOptions = LayoutOptions.End;
            refundTotalValue.SetBinding(Label.TextProperty, new Binding("ConfirmationViewModel.TicketConfirmation.Amount", converter: currencyConverter));
            AddToGrid(totalsGrid, refundTotalValue, 2, 1);

            AddToGrid(totalsGrid, CreateSeparator(new Thickness(0, 20, 0, 0)), 3, 0, 2);

            contentStack.Children.Add(totalsGrid);

            var paymentsTitle = CreateLabel("tl_DescriptionHeader16Style", new Thickness(0, 20, 0, 0));
            paymentsTitle.Text = "Payments";
            contentStack.Children.Add(paymentsTitle);

            var paymentsStack = new StackLayout
            {
                Margin = new Thickness(0, 10, 0, 20),
                Orientation = StackOrientation.Vertical,
                Spacing = 20d
            };
            paymentsStack.SetBinding(BindableLayout.ItemsSourceProperty, "ConfirmationViewModel.TicketConfirmation.Payments");
            BindableLayout.SetItemTemplate(paymentsStack, new DataTemplate(CreatePaymentTemplate));
            contentStack.Children.Add(paymentsStack);

            card.Content = contentStack;
            Content = card;
        }

        /// <summary>
        /// Row 0 holds the title and the right-aligned amount, row 1 the two-column description,
        /// and row 2 a separator. The whole grid is hidden when the visibility path is false.
        /// setDescription lets the caller choose fixed text or a binding.
        /// </summary>
        private static Grid CreateFeeGrid(string visibilityPath, string title, string amountPath, Action<Label> setDescription)
        {
            var grid = new Grid
            {
                ColumnSpacing = 0d,
                RowSpacing = 0d
            };
            grid.SetBinding(VisualElement.IsVisibleProperty, visibilityPath);
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var titleLabel = CreateLabel("tl_DescriptionHeader16Style", new Thickness(0, 20, 0, 0));
            titleLabel.Text = title;
            AddToGrid(grid, titleLabel, 0, 0);

            var amountLabel = CreateLabel("tl_Regular14Style", new Thickness(0, 20, 0, 0));
            amountLabel.HorizontalOptions = LayoutOptions.End;
            amountLabel.SetBinding(Label.TextProperty, amountPath);
            AddToGrid(grid, amountLabel, 0, 1);

            var descriptionLabel = CreateLabel("tl_DescriptionTextStyle", new Thickness(0, 6, 0, 0));
            setDescription(descriptionLabel);
            AddToGrid(grid, descriptionLabel, 1, 0, 2);

            var separator = CreateSeparator(new Thickness(0, 20, 0, 0));
            separator.HorizontalOptions = LayoutOptions.FillAndExpand;
            separator.VerticalOptions = LayoutOptions.Start;
            AddToGrid(grid, separator, 2, 0, 2);

            return grid;
        }

        private static Label CreateLabel(string styleKey, Thickness margin)
        {
            var label = new Label
            {
                Margin = margin,
                LineBreakMode = LineBreakMode.WordWrap
            };
            label.SetDynamicResource(VisualElement.StyleProperty, styleKey);
            return label;
        }

        /// <summary>
        /// A one-unit HeightRequest filled with "separatorColor" draws a thin horizontal rule.
        /// </summary>
        private static BoxView CreateSeparator(Thickness margin)
        {
            var separator = new BoxView
            {
                Margin = margin,
                HeightRequest = 1d
            };
            separator.SetDynamicResource(VisualElement.BackgroundColorProperty, "separatorColor");
            return separator;
        }

        private static void AddToGrid(Grid grid, View view, int row, int column, int columnSpan = 1)
        {
            Grid.SetRow(view, row);
            Grid.SetColumn(view, column);
            // Span 1 is the grid default, so only wider spans are set. For example, span 2 covers
            // both the star and auto columns.
            if (columnSpan > 1)
            {
                Grid.SetColumnSpan(view, columnSpan);
            }
            grid.Children.Add(view);
        }
    }
}
