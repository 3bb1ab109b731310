/*
 * Builds the subscription confirmation page's view tree in code: a scroll view whose main stack
 * holds a signed-out template, welcome text, a membership card, a purchase summary grid, payment
 * rows, a recurring-payment note, a loyalty messages card and an MFA panel. Controls bind to view
 * model properties by path, and their styles come from dynamic resources. Payment and loyalty rows
 * are produced by bindable layouts whose DataTemplates call a loader's LoadDataTemplate once per
 * item.
 */
namespace Lanrovo.Mobile.Forms.Views
{
    using System;
    using Xamarin.Forms;
    using Xamarin.Forms.Internals;
    using Lanrovo.Mobile.Forms.CustomElements;
    using Lanrovo.Mobile.Forms.Effects;
    using Lanrovo.Mobile.Forms.ViewModels;
    using Lanrovo.Web.Umbraco.Mobile.ApiModels;

    public partial class SubscriptionConfirmationPage : TalvabexContentPage<SubscriptionConfirmationViewModel>
    {
        private StackLayout mainStack, welcomeStack, LoyaltyMessagesStack, LoyaltyMessagesRepeater;
        private SignedOutUserSubscriptionTemplate SignedOutUserTemplate;
        private Label TotalMessageLabel;
        private MFAEnableCardView MFAEnablePanel;

        /// <summary>
        /// Builds one payment row: the payment's type, card number and amount.
        /// </summary>
        private class PaymentItemTemplate
        {
            internal object[] parentValues;
            internal SubscriptionConfirmationPage root;

            /// <summary>
            /// Each call asks the page for a payment template and builds new content from it.
            /// </summary>
            internal object LoadDataTemplate() => root.CreatePaymentTemplate().CreateContent();
        }

        /// <summary>
        /// Builds one loyalty result row: its caption and message.
        /// </summary>
        private class LoyaltyMessageItemTemplate
        {
            internal object[] parentValues;
            internal SubscriptionConfirmationPage root;

            internal object LoadDataTemplate()
            {
                var row = new StackLayout { Orientation = StackOrientation.Horizontal };
                var caption = new Label { HorizontalOptions = LayoutOptions.StartAndExpand };
                caption.SetDynamicResource(VisualElement.StyleProperty, "smallTextStyle");
                // Caption and Message resolve against each loyalty result item, which becomes the
                // row's binding context.
                caption.SetBinding(Label.TextProperty, "Caption");
                row.Children.Add(caption);
                var message = new Label { HorizontalTextAlignment = TextAlignment.End };
                message.SetDynamicResource(VisualElement.StyleProperty, "smallBoldTextStyle");
                message.SetBinding(Label.TextProperty, "Message");
                row.Children.Add(message);
                return row;
            }
        }

        /// <summary>
        /// Named controls are created first so they can be registered before the layout is
        /// assembled.
        /// </summary>
        private void InitializeComponent()
        {
            mainStack = new StackLayout();
            SignedOutUserTemplate = new SignedOutUserSubscriptionTemplate();
            welcomeStack = new StackLayout();
            LoyaltyMessagesStack = new StackLayout();
            TotalMessageLabel = new Label();
            LoyaltyMessagesRepeater = new StackLayout();
            MFAEnablePanel = new MFAEnableCardView();

            var nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);
            RegisterElementName(nameScope, "mainStack", mainStack);
            RegisterElementName(nameScope, "SignedOutUserTemplate", SignedOutUserTemplate);
            RegisterElementName(nameScope, "welcomeStack", welcomeStack);
            RegisterElementName(nameScope, "LoyaltyMessagesStack", LoyaltyMessagesStack);
            RegisterElementName(nameScope, "TotalMessageLabel", TotalMessageLabel);
            RegisterElementName(nameScope, "LoyaltyMessagesRepeater", LoyaltyMessagesRepeater);
            RegisterElementName(nameScope, "MFAEnablePanel", MFAEnablePanel);

            this.SetBinding(Page.TitleProperty, "Title");
            this.SetDynamicResource(VisualElement.BackgroundColorProperty, "backgroundColor");

            var scrollView = new ScrollView { BackgroundColor = Color.Transparent };

            mainStack.Margin = new Thickness(0, 0, 0, 0);
            mainStack.HorizontalOptions = LayoutOptions.StartAndExpand;
            mainStack.SetBinding(VisualElement.IsVisibleProperty, "IsInitialized");
            mainStack.VerticalOptions = LayoutOptions.StartAndExpand;

            SignedOutUserTemplate.Margin = new Thickness(-15, 0, -15, 0);
            mainStack.Children.Add(SignedOutUserTemplate);

            // Welcome
            welcomeStack.Margin = new Thickness(15, 30, 15, 0);
            welcomeStack.SetBinding(VisualElement.IsVisibleProperty, "LaunchedFromSignUp");

            var welcomeTitleLabel = new Label();
            welcomeTitleLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_BodyTextBoldStyle");
            welcomeTitleLabel.SetBinding(Label.TextProperty, "WelcomeTitle");
            welcomeStack.Children.Add(welcomeTitleLabel);

            var welcomeDescriptionLabel = new Label { Margin = new Thickness(0, 8, 0, 0) };
            welcomeDescriptionLabel.SetDynamicResource(VisualElement.StyleProperty, "smallTextStyle");
            welcomeDescriptionLabel.SetBinding(Label.TextProperty, "WelcomeDescription");
            welcomeStack.Children.Add(welcomeDescriptionLabel);
            mainStack.Children.Add(welcomeStack);

            // Membership card
            var membershipFrame = new Frame
            {
                Margin = new Thickness(15, 20, 15, 0),
                CornerRadius = 4f,
                HasShadow = true,
            };
            membershipFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "cardBackgroundColor");
            membershipFrame.Effects.Add(new ViewShadowEffect());

            var membershipOuterStack = new StackLayout { Orientation = StackOrientation.Vertical, Spacing = 0 };
            var membershipRowStack = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 0 };

            var logoFrame = new Frame
            {
                Padding = new Thickness(0),
                CornerRadius = 30f,
                HasShadow = false,
                HeightRequest = 60,
                HorizontalOptions = LayoutOptions.Center,
                IsClippedToBounds = true,
                WidthRequest = 60,
            };
            logoFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "mcLogoConfirmationBackgroundColor");
            logoFrame.SetDynamicResource(Frame.BorderColorProperty, "mcLogoConfirmationBorderColor");

            var logoImage = new Image { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center };
            logoImage.SetDynamicResource(Image.SourceProperty, "mcLogoConfirmation");
            logoFrame.Content = logoImage;
            membershipRowStack.Children.Add(logoFrame);

            var membershipTextStack = new StackLayout
            {
                Margin = new Thickness(20, 0, 0, 0),
                Spacing = 0,
                VerticalOptions = LayoutOptions.Center,
            };

            var membershipNameLabel = new Label
            {
                LineBreakMode = LineBreakMode.WordWrap,
                VerticalTextAlignment = TextAlignment.Start,
            };
            membershipNameLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_HeaderStyle");
            membershipNameLabel.SetBinding(Label.TextProperty, "MembershipLabel");
            membershipTextStack.Children.Add(membershipNameLabel);

            var membershipDescriptionLabel = new Label
            {
                Margin = new Thickness(0, 4, 0, 0),
                LineBreakMode = LineBreakMode.WordWrap,
                VerticalTextAlignment = TextAlignment.Start,
            };
            membershipDescriptionLabel.SetDynamicResource(VisualElement.StyleProperty, "smallTextStyle");
            membershipDescriptionLabel.SetBinding(Label.TextProperty, "SubscriptionConfirmation.MembershipDescription");
            membershipTextStack.Children.Add(membershipDescriptionLabel);

            membershipRowStack.Children.Add(membershipTextStack);
            membershipOuterStack.Children.Add(membershipRowStack);
            membershipFrame.Content = membershipOuterStack;
            mainStack.Children.Add(membershipFrame);

            // Purchase summary
            var summaryGrid = new Grid
            {
                Margin = new Thickness(15, 30, 15, 0),
                ColumnSpacing = 0,
                RowSpacing = 10,
            };
            summaryGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            summaryGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var summaryHeaderLabel = new Label { Text = "Purchase Summary" };
            Grid.SetRow(summaryHeaderLabel, 0);
            Grid.SetColumn(summaryHeaderLabel, 0);
            Grid.SetColumnSpan(summaryHeaderLabel, 2);
            summaryHeaderLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_DescriptionHeader16Style");
            summaryGrid.Children.Add(summaryHeaderLabel);

            var summaryMembershipLabel = new Label
            {
                LineBreakMode = LineBreakMode.WordWrap,
                VerticalOptions = LayoutOptions.Center,
            };
            Grid.SetRow(summaryMembershipLabel, 1);
            Grid.SetColumn(summaryMembershipLabel, 0);
            summaryMembershipLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_RewardDescTextStyle");
            summaryMembershipLabel.SetBinding(Label.TextProperty, "MembershipLabel");
            summaryGrid.Children.Add(summaryMembershipLabel);

            var summaryPriceLabel = new Label { HorizontalTextAlignment = TextAlignment.End };
            Grid.SetRow(summaryPriceLabel, 1);
            Grid.SetColumn(summaryPriceLabel, 1);
            summaryPriceLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_RewardDescTextStyle");
            summaryPriceLabel.SetBinding(Label.TextProperty, "MembershipPriceString");
            summaryGrid.Children.Add(summaryPriceLabel);

            var summarySeparator = new SeparatorLine { Margin = new Thickness(0, 20, 0, 0) };
            Grid.SetRow(summarySeparator, 2);
            Grid.SetColumn(summarySeparator, 0);
            Grid.SetColumnSpan(summarySeparator, 2);
            summaryGrid.Children.Add(summarySeparator);

            var taxStack = new StackLayout { Orientation = StackOrientation.Horizontal };
            Grid.SetRow(taxStack, 3);
            Grid.SetColumn(taxStack, 0);
            taxStack.SetBinding(VisualElement.IsVisibleProperty, "ShowTax");

            var taxTap = new TapGestureRecognizer();
            taxTap.SetBinding(TapGestureRecognizer.CommandProperty, "TaxInfoCommand");
            taxStack.GestureRecognizers.Add(taxTap);

            var taxLabel = new Label { Text = "Tax", VerticalOptions = LayoutOptions.Center };
            taxLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_DescriptionHeader16Style");
            taxStack.Children.Add(taxLabel);

            var taxHelpImage = new Image { HeightRequest = 20, WidthRequest = 20 };
            taxHelpImage.SetDynamicResource(Image.SourceProperty, "helpIcon");
            taxStack.Children.Add(taxHelpImage);
            summaryGrid.Children.Add(taxStack);

            var taxAmountLabel = new Label { HorizontalTextAlignment = TextAlignment.End };
            Grid.SetRow(taxAmountLabel, 3);
            Grid.SetColumn(taxAmountLabel, 1);
            taxAmountLabel.SetBinding(VisualElement.IsVisibleProperty, "ShowTax");
            taxAmountLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_RewardDescTextStyle");
            taxAmountLabel.SetBinding(Label.TextProperty, "TaxAmount");
            summaryGrid.Children.Add(taxAmountLabel);

            var totalLabel = new Label { Text = "Total", VerticalOptions = LayoutOptions.Center };
            Grid.SetRow(totalLabel, 4);
            Grid.SetColumn(totalLabel, 0);
            totalLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_DescriptionHeader16Style");
            summaryGrid.Children.Add(totalLabel);

            var totalAmountLabel = new Label { HorizontalTextAlignment = TextAlignment.End };
            Grid.SetRow(totalAmountLabel, 4);
            Grid.SetColumn(totalAmountLabel, 1);
            totalAmountLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_RewardDescTextStyle");
            totalAmountLabel.SetBinding(Label.TextProperty, "PurchaseAmountString");
            summaryGrid.Children.Add(totalAmountLabel);

            var totalSeparator = new SeparatorLine { Margin = new Thickness(0, 20, 0, 0) };
            Grid.SetRow(totalSeparator, 5);
            Grid.SetColumn(totalSeparator, 0);
            Grid.SetColumnSpan(totalSeparator, 2);
            summaryGrid.Children.Add(totalSeparator);

            mainStack.Children.Add(summaryGrid);

            // Payments
            var paymentsStack = new StackLayout { Margin = new Thickness(15, 0, 15, 0) };

            var paymentsHeaderLabel = new Label
            {
                Margin = new Thickness(0, 20, 0, 0),
                LineBreakMode = LineBreakMode.WordWrap,
                Text = "Payments",
            };
            paymentsHeaderLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_DescriptionHeader16Style");
            paymentsStack.Children.Add(paymentsHeaderLabel);

            var purchaseDateLabel = new Label
            {
                Margin = new Thickness(0, 10, 0, 0),
                LineBreakMode = LineBreakMode.WordWrap,
            };
            purchaseDateLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_MediumBodyTextStyle");
            purchaseDateLabel.SetBinding(Label.TextProperty, "PurchaseDateString");
            paymentsStack.Children.Add(purchaseDateLabel);

            var paymentsRepeater = new StackLayout { Orientation = StackOrientation.Vertical, Spacing = 10 };
            paymentsRepeater.SetBinding(BindableLayout.ItemsSourceProperty, "PurchaseConfirmation.Payments");

            var paymentsTemplate = new DataTemplate();
            var paymentsTemplateLoader = new PaymentItemTemplate
            {
                parentValues = new object[] { paymentsTemplate, paymentsRepeater, paymentsStack, mainStack, scrollView, this },
                root = this,
            };
            ((IDataTemplate)paymentsTemplate).LoadTemplate = new Func<object>(paymentsTemplateLoader.LoadDataTemplate);
            BindableLayout.SetItemTemplate(paymentsRepeater, paymentsTemplate);
            paymentsStack.Children.Add(paymentsRepeater);
            mainStack.Children.Add(paymentsStack);

            var paymentsSeparator = new SeparatorLine { Margin = new Thickness(15, 20, 15, 0) };
            mainStack.Children.Add(paymentsSeparator);

            // Recurring payment
            var recurringStack = new StackLayout
            {
                Margin = new Thickness(15, 0, 15, 0),
                Spacing = 0,
            };
            recurringStack.SetBinding(VisualElement.IsVisibleProperty, "LaunchedFromSignUp");

            var recurringHeaderLabel = new Label
            {
                Margin = new Thickness(0, 20, 0, 0),
                LineBreakMode = LineBreakMode.WordWrap,
                Text = "Recurring Payment",
            };
            recurringHeaderLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_DescriptionHeader16Style");
            recurringStack.Children.Add(recurringHeaderLabel);

            var recurringMessageLabel = new Label
            {
                Margin = new Thickness(0, 8, 0, 0),
                LineBreakMode = LineBreakMode.WordWrap,
            };
            recurringMessageLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_MediumBodyTextStyle");
            recurringMessageLabel.SetBinding(Label.TextProperty, "RecurringPaymentMessage");
            recurringStack.Children.Add(recurringMessageLabel);
            mainStack.Children.Add(recurringStack);

            // Loyalty messages
            var loyaltyFrame = new Frame
            {
                Margin = new Thickness(15, 30, 15, 20),
                CornerRadius = 4f,
            };
            loyaltyFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "cardBackgroundColor");
            loyaltyFrame.SetBinding(VisualElement.IsVisibleProperty, "ShowConnectionsLayout");
            loyaltyFrame.Effects.Add(new ViewShadowEffect());

            LoyaltyMessagesStack.Spacing = 0;

            var loyaltyTotalStack = new StackLayout { Orientation = StackOrientation.Horizontal };

            var rewardsImage = new Image();
            rewardsImage.SetDynamicResource(Image.SourceProperty, "movieRewardsImage");
            loyaltyTotalStack.Children.Add(rewardsImage);

            TotalMessageLabel.LineBreakMode = LineBreakMode.WordWrap;
            TotalMessageLabel.SetDynamicResource(VisualElement.StyleProperty, "smallBoldTextStyle");
            TotalMessageLabel.SetBinding(Label.TextProperty, "PurchaseConfirmation.LoyaltyConfirmation.TotalMessage");
            TotalMessageLabel.VerticalOptions = LayoutOptions.Center;
            loyaltyTotalStack.Children.Add(TotalMessageLabel);
            LoyaltyMessagesStack.Children.Add(loyaltyTotalStack);

            LoyaltyMessagesRepeater.SetBinding(BindableLayout.ItemsSourceProperty, "PurchaseConfirmation.LoyaltyConfirmation.LoyaltyResultMessages");
            LoyaltyMessagesRepeater.Spacing = 0;

            var loyaltyMessageTemplate = new DataTemplate();
            var loyaltyMessageTemplateLoader = new LoyaltyMessageItemTemplate
            {
                parentValues = new object[] { loyaltyMessageTemplate, LoyaltyMessagesRepeater, LoyaltyMessagesStack, loyaltyFrame, mainStack, scrollView, this },
                root = this,
            };
            ((IDataTemplate)loyaltyMessageTemplate).LoadTemplate = new Func<object>(loyaltyMessageTemplateLoader.LoadDataTemplate);
            BindableLayout.SetItemTemplate(LoyaltyMessagesRepeater, loyaltyMessageTemplate);
            LoyaltyMessagesStack.Children.Add(LoyaltyMessagesRepeater);

            loyaltyFrame.Content = LoyaltyMessagesStack;
            mainStack.Children.Add(loyaltyFrame);

            MFAEnablePanel.Margin = new Thickness(15, 0, 15, 0);
            mainStack.Children.Add(MFAEnablePanel);

            scrollView.Content = mainStack;
            Content = scrollView;
        }

        /// <summary>
        /// Registers the name and uses it as StyleId only when none is set, so an existing StyleId
        /// is kept.
        /// </summary>
        private static void RegisterElementName(INameScope nameScope, string name, Element element)
        {
            nameScope.RegisterName(name, element);
            if (element.StyleId == null)
            {
                element.StyleId = name;
            }
        }
    }
}
