using System;
using Lanrovo.Mobile.Forms.Converters;
using Lanrovo.Mobile.Forms.CustomElements;
using Lanrovo.Mobile.Forms.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class MovieRewardsMembershipManagementItemTemplate : Frame
    {
        private Frame MembershipStack;
        private Grid HeaderGrid;
        private Image ExpandedInfoImage;
        private StackLayout ExpandedInfoStack;
        private RepeaterView MovieFanCurrentBenefitsRepeater;
        private ThemeLabel RegionalPricingLabel;
        private ForcedPauseView ForcedPauseView;
        private StackLayout MovieClubCurrentBenefitsRepeater;
        private Grid BillingGrid;
        private ThemeLabel BillingAmountLabel;
        private ThemeLabel BillingDateLabel;
        private Image CardImage;
        private Image WarningIcon;

        private void InitializeComponent()
        {
            var inverseBooleanConverter = new InverseBooleanConverter();
            var creditCardToImageConverter = new CreditCardToImageConverter();

            var rootStack = new StackLayout();
            var headerGrid = new Grid();
            var expandedInfoImage = new Image();
            var expandedInfoStack = new StackLayout();
            var movieFanCurrentBenefitsRepeater = new RepeaterView();
            var regionalPricingLabel = new ThemeLabel();
            var forcedPauseView = new ForcedPauseView();
            var movieClubCurrentBenefitsRepeater = new StackLayout();
            var billingGrid = new Grid();
            var billingAmountLabel = new ThemeLabel();
            var billingDateLabel = new ThemeLabel();
            var cardImage = new Image();
            var warningIcon = new Image();

            INameScope nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);

            void Register(string name, Element element)
            {
                nameScope.RegisterName(name, element);
                if (element.StyleId == null)
                {
                    element.StyleId = name;
                }
            }

            Register("MembershipStack", this);
            Register("HeaderGrid", headerGrid);
            Register("ExpandedInfoImage", expandedInfoImage);
            Register("ExpandedInfoStack", expandedInfoStack);
            Register("MovieFanCurrentBenefitsRepeater", movieFanCurrentBenefitsRepeater);
            Register("RegionalPricingLabel", regionalPricingLabel);
            Register("ForcedPauseView", forcedPauseView);
            Register("MovieClubCurrentBenefitsRepeater", movieClubCurrentBenefitsRepeater);
            Register("BillingGrid", billingGrid);
            Register("BillingAmountLabel", billingAmountLabel);
            Register("BillingDateLabel", billingDateLabel);
            Register("CardImage", cardImage);
            Register("WarningIcon", warningIcon);

            MembershipStack = this;
            HeaderGrid = headerGrid;
            ExpandedInfoImage = expandedInfoImage;
            ExpandedInfoStack = expandedInfoStack;
            MovieFanCurrentBenefitsRepeater = movieFanCurrentBenefitsRepeater;
            RegionalPricingLabel = regionalPricingLabel;
            this.ForcedPauseView = forcedPauseView;
            MovieClubCurrentBenefitsRepeater = movieClubCurrentBenefitsRepeater;
            BillingGrid = billingGrid;
            BillingAmountLabel = billingAmountLabel;
            BillingDateLabel = billingDateLabel;
            CardImage = cardImage;
            WarningIcon = warningIcon;

            // Frame
            Margin = new Thickness(20, 0, 20, 0);
            SetDynamicResource(VisualElement.BackgroundColorProperty, "cardBackgroundColor");
            SetDynamicResource(Frame.BorderColorProperty, "cardBackgroundColor");
            CornerRadius = 4f;
            Resources.Add("InvertBoolean", inverseBooleanConverter);
            Effects.Add(new ViewShadowEffect());

            // Header
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(80, GridUnitType.Star) });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) });
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            var expandToggleTap = new TapGestureRecognizer();
            expandToggleTap.Tapped += new EventHandler(OnExpandToggle);
            headerGrid.GestureRecognizers.Add(expandToggleTap);

            var headerLabel = new ThemeLabel();
            headerLabel.HorizontalTextAlignment = TextAlignment.Start;
            headerLabel.LabelStyle = ThemeLabelStyle.Header;
            headerLabel.LineBreakMode = LineBreakMode.WordWrap;
            headerLabel.Text = "Manage Your Membership";
            headerLabel.VerticalTextAlignment = TextAlignment.Center;
            headerGrid.Children.Add(headerLabel);

            Grid.SetRow(expandedInfoImage, 0);
            Grid.SetColumn(expandedInfoImage, 1);
            expandedInfoImage.AutomationId = "ExpandedInfoImage";
            expandedInfoImage.HorizontalOptions = LayoutOptions.End;
            expandedInfoImage.SetDynamicResource(Image.SourceProperty, "expandImage");
            expandedInfoImage.VerticalOptions = LayoutOptions.Center;
            headerGrid.Children.Add(expandedInfoImage);
            rootStack.Children.Add(headerGrid);

            // Expanded info
            expandedInfoStack.SetBinding(VisualElement.IsVisibleProperty, "IsExpanded");
            expandedInfoStack.Spacing = 0;

            // Limited info
            var limitedInfoStack = new StackLayout();
            limitedInfoStack.BackgroundColor = Color.Transparent;
            limitedInfoStack.HorizontalOptions = LayoutOptions.CenterAndExpand;
            limitedInfoStack.SetBinding(VisualElement.IsVisibleProperty, "ShowLimitedInfo");

            var limitedContentStack = new StackLayout();
            limitedContentStack.SetBinding(VisualElement.IsVisibleProperty, "SubscriptionsMainVM.ShowTryAgain", converter: inverseBooleanConverter);

            movieFanCurrentBenefitsRepeater.Direction = FlexDirection.Column;
            movieFanCurrentBenefitsRepeater.SetBinding(RepeaterView.ItemsSourceProperty, "SubscriptionsMainVM.CurrentCustomerBenefits");
            var movieFanBenefitLoader = new MovieFanBenefitTemplateLoader();
            var movieFanBenefitTemplate = new DataTemplate(movieFanBenefitLoader.LoadDataTemplate);
            movieFanBenefitLoader.parentValues = new object[]
            {
                movieFanBenefitTemplate,
                movieFanCurrentBenefitsRepeater,
                limitedContentStack,
                limitedInfoStack,
                expandedInfoStack,
                rootStack,
                this
            };
            movieFanBenefitLoader.root = this;
            movieFanCurrentBenefitsRepeater.SetValue(RepeaterView.ItemTemplateProperty, movieFanBenefitTemplate);
            limitedContentStack.Children.Add(movieFanCurrentBenefitsRepeater);

            regionalPricingLabel.Margin = new Thickness(0, 15, 0, 0);
            regionalPricingLabel.HorizontalOptions = LayoutOptions.Center;
            regionalPricingLabel.SetBinding(VisualElement.IsVisibleProperty, "SubscriptionsMainVM.ShowRegionalPricingMessage");
            regionalPricingLabel.LabelStyle = ThemeLabelStyle.Details;
            regionalPricingLabel.SetBinding(Label.TextProperty, "SubscriptionsMainVM.RegionalPricingMessage");
            limitedContentStack.Children.Add(regionalPricingLabel);

            var upgradeButton = new Button();
            upgradeButton.Margin = new Thickness(0, 20, 0, 20);
            upgradeButton.SetBinding(Button.CommandProperty, "SubscriptionsMainVM.UpgradeMembership");
            upgradeButton.HeightRequest = 46;
            upgradeButton.HorizontalOptions = LayoutOptions.FillAndExpand;
            upgradeButton.SetBinding(VisualElement.IsVisibleProperty, "ShowUpgradeButton");
            upgradeButton.SetDynamicResource(VisualElement.StyleProperty, "primaryButtonStyle");
            upgradeButton.Text = "Upgrade Membership";
            limitedContentStack.Children.Add(upgradeButton);

            var reactivateButton = new Button();
            reactivateButton.Margin = new Thickness(0, 20, 0, 20);
            reactivateButton.SetBinding(Button.CommandProperty, "SubscriptionsMainVM.ReactivateMembership");
            reactivateButton.HeightRequest = 46;
            reactivateButton.HorizontalOptions = LayoutOptions.FillAndExpand;
            reactivateButton.SetBinding(VisualElement.IsVisibleProperty, "ShowReactivateButton");
            reactivateButton.SetDynamicResource(VisualElement.StyleProperty, "primaryButtonStyle");
            reactivateButton.Text = "Reactivate Membership";
            limitedContentStack.Children.Add(reactivateButton);
            limitedInfoStack.Children.Add(limitedContentStack);

            var limitedErrorView = new ErrorLoadingInterior();
            limitedErrorView.SetBinding(VisualElement.IsVisibleProperty, "SubscriptionsMainVM.ShowTryAgain");
            limitedInfoStack.Children.Add(limitedErrorView);

            var limitedSeparator = new BoxView();
            limitedSeparator.Margin = new Thickness(0, 20, 0, 20);
            limitedSeparator.SetDynamicResource(VisualElement.BackgroundColorProperty, "separatorColor");
            limitedSeparator.HeightRequest = 1;
            limitedSeparator.HorizontalOptions = LayoutOptions.Fill;
            limitedInfoStack.Children.Add(limitedSeparator);

            var rewardsHistoryLabel = new ThemeLabel();
            rewardsHistoryLabel.Margin = new Thickness(0, 0, 0, 20);
            rewardsHistoryLabel.HorizontalOptions = LayoutOptions.End;
            rewardsHistoryLabel.LabelStyle = ThemeLabelStyle.CTAText;
            rewardsHistoryLabel.Text = "Movie Rewards History";
            var rewardsHistoryTap = new TapGestureRecognizer();
            rewardsHistoryTap.SetBinding(TapGestureRecognizer.CommandProperty, "NavigateToViewCommand");
            rewardsHistoryTap.CommandParameter = "rewardsHistory";
            rewardsHistoryLabel.GestureRecognizers.Add(rewardsHistoryTap);
            limitedInfoStack.Children.Add(rewardsHistoryLabel);

            var editProfileLabel = new ThemeLabel();
            editProfileLabel.Margin = new Thickness(0, 0, 0, 0);
            editProfileLabel.HorizontalOptions = LayoutOptions.End;
            editProfileLabel.LabelStyle = ThemeLabelStyle.CTAText;
            editProfileLabel.Text = "Edit Your Profile";
            var editProfileTap = new TapGestureRecognizer();
            editProfileTap.SetBinding(TapGestureRecognizer.CommandProperty, "NavigateToViewCommand");
            editProfileTap.CommandParameter = "editProfile";
            editProfileLabel.GestureRecognizers.Add(editProfileTap);
            limitedInfoStack.Children.Add(editProfileLabel);
            expandedInfoStack.Children.Add(limitedInfoStack);

            // Full membership info
            var fullInfoStack = new StackLayout();
            fullInfoStack.BackgroundColor = Color.Transparent;
            fullInfoStack.HorizontalOptions = LayoutOptions.CenterAndExpand;
            fullInfoStack.SetBinding(VisualElement.IsVisibleProperty, "ShowFullMembershipInfo");
            fullInfoStack.Spacing = 3;
            fullInfoStack.Resources.Add("creditCardToImageConverter", creditCardToImageConverter);

            var courtesyPanel = new ContentView();
            courtesyPanel.SetBinding(VisualElement.IsVisibleProperty, "ShowCourtesyActivePanel");
            forcedPauseView.Margin = new Thickness(0, 30, 0, 0);
            forcedPauseView.SetBinding(BindableObject.BindingContextProperty, "ForcedPauseViewModel");
            courtesyPanel.Content = forcedPauseView;
            fullInfoStack.Children.Add(courtesyPanel);

            movieClubCurrentBenefitsRepeater.SetBinding(BindableLayout.ItemsSourceProperty, "SubscriptionsMainVM.CurrentCustomerBenefits");
            movieClubCurrentBenefitsRepeater.SetBinding(VisualElement.IsVisibleProperty, "ShowCourtesyActivePanel", converter: inverseBooleanConverter);
            var movieClubBenefitLoader = new MovieClubBenefitTemplateLoader();
            var movieClubBenefitTemplate = new DataTemplate(movieClubBenefitLoader.LoadDataTemplate);
            movieClubBenefitLoader.parentValues = new object[]
            {
                movieClubBenefitTemplate,
                movieClubCurrentBenefitsRepeater,
                fullInfoStack,
                expandedInfoStack,
                rootStack,
                this
            };
            movieClubBenefitLoader.root = this;
            BindableLayout.SetItemTemplate(movieClubCurrentBenefitsRepeater, movieClubBenefitTemplate);
            fullInfoStack.Children.Add(movieClubCurrentBenefitsRepeater);

            var resumeButton = new Button();
            resumeButton.Margin = new Thickness(0, 30, 0, 20);
            resumeButton.SetBinding(Button.CommandProperty, "SubscriptionsMainVM.ResumeMembership");
            resumeButton.CornerRadius = 22;
            resumeButton.HorizontalOptions = LayoutOptions.Fill;
            resumeButton.SetBinding(VisualElement.IsVisibleProperty, "SubscriptionsMainVM.ShowResumeMembershipButton");
            resumeButton.SetDynamicResource(VisualElement.StyleProperty, "primaryButtonStyle");
            resumeButton.Text = "Resume Membership";
            fullInfoStack.Children.Add(resumeButton);

            var fullInfoSeparator = new BoxView();
            fullInfoSeparator.Margin = new Thickness(0, 20, 0, 20);
            fullInfoSeparator.SetDynamicResource(VisualElement.BackgroundColorProperty, "separatorColor");
            fullInfoSeparator.HeightRequest = 1;
            fullInfoSeparator.HorizontalOptions = LayoutOptions.Fill;
            fullInfoStack.Children.Add(fullInfoSeparator);

            var fullInfoErrorView = new ErrorLoadingInterior();
            fullInfoErrorView.SetBinding(VisualElement.IsVisibleProperty, "ShowTryAgain");
            fullInfoStack.Children.Add(fullInfoErrorView);

            var promoStack = new StackLayout();
            promoStack.Margin = new Thickness(10);
            promoStack.SetBinding(VisualElement.IsVisibleProperty, "IsPromoCode");
            promoStack.Spacing = 5;
            var discountDescriptionLabel = new ThemeLabel();
            discountDescriptionLabel.LabelStyle = ThemeLabelStyle.Subtitle;
            discountDescriptionLabel.SetBinding(Label.TextProperty, "DiscountDescription");
            promoStack.Children.Add(discountDescriptionLabel);
            var discountPeriodLabel = new ThemeLabel();
            discountPeriodLabel.LabelStyle = ThemeLabelStyle.MembershipDesc;
            discountPeriodLabel.SetBinding(Label.TextProperty, "DiscountPeriodRangeText");
            promoStack.Children.Add(discountPeriodLabel);
            fullInfoStack.Children.Add(promoStack);

            var programNameLabel = new ThemeLabel();
            programNameLabel.SetBinding(VisualElement.IsVisibleProperty, "ShowCustomerProgramName");
            programNameLabel.LabelStyle = ThemeLabelStyle.Subtitle;
            programNameLabel.SetBinding(Label.TextProperty, "CustomerProgramDisplayName");
            fullInfoStack.Children.Add(programNameLabel);

            // Payment info
            var paymentInfoStack = new StackLayout();
            paymentInfoStack.SetBinding(VisualElement.IsVisibleProperty, "ShowPaymentInfo");

            var planStack = new StackLayout();
            planStack.Margin = new Thickness(0, 0, 0, 20);
            planStack.SetBinding(VisualElement.IsVisibleProperty, "SubscriptionsMainVM.HasMembership");
            var planHeaderLabel = new ThemeLabel();
            planHeaderLabel.HorizontalTextAlignment = TextAlignment.Start;
            planHeaderLabel.LabelStyle = ThemeLabelStyle.Header;
            planHeaderLabel.Text = "Movie Club Member";
            planStack.Children.Add(planHeaderLabel);
            var planNameLabel = new ThemeLabel();
            planNameLabel.HorizontalTextAlignment = TextAlignment.Start;
            planNameLabel.LabelStyle = ThemeLabelStyle.MembershipDesc;
            planNameLabel.SetBinding(Label.TextProperty, "SubscriptionsMainVM.PlanName");
            planStack.Children.Add(planNameLabel);
            paymentInfoStack.Children.Add(planStack);

            billingGrid.Margin = new Thickness(10);
            billingGrid.SetBinding(VisualElement.IsVisibleProperty, "ShowTryAgain", converter: inverseBooleanConverter);
            billingGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) });
            billingGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(70, GridUnitType.Star) });
            billingGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40, GridUnitType.Star) });
            billingGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            billingGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            billingGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            billingGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var nextBillingCaptionLabel = new ThemeLabel();
            Grid.SetRow(nextBillingCaptionLabel, 0);
            Grid.SetColumn(nextBillingCaptionLabel, 0);
            Grid.SetColumnSpan(nextBillingCaptionLabel, 2);
            nextBillingCaptionLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
            nextBillingCaptionLabel.LabelStyle = ThemeLabelStyle.MembershipDesc;
            nextBillingCaptionLabel.Text = "Next Billing Date";
            nextBillingCaptionLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
            billingGrid.Children.Add(nextBillingCaptionLabel);

            Grid.SetRow(billingAmountLabel, 0);
            Grid.SetColumn(billingAmountLabel, 2);
            billingAmountLabel.HorizontalOptions = LayoutOptions.End;
            billingAmountLabel.HorizontalTextAlignment = TextAlignment.End;
            billingAmountLabel.LabelStyle = ThemeLabelStyle.Subtitle;
            billingAmountLabel.SetBinding(Label.TextProperty, "NextBillingAmountFormatted");
            billingAmountLabel.VerticalOptions = LayoutOptions.Center;
            billingGrid.Children.Add(billingAmountLabel);

            Grid.SetRow(billingDateLabel, 1);
            Grid.SetColumn(billingDateLabel, 0);
            Grid.SetColumnSpan(billingDateLabel, 2);
            billingDateLabel.HorizontalTextAlignment = TextAlignment.Start;
            billingDateLabel.LabelStyle = ThemeLabelStyle.Subtitle;
            billingDateLabel.SetBinding(Label.TextProperty, "SubscriptionsMainVM.NextBillingDateFormatted");
            billingGrid.Children.Add(billingDateLabel);

            var priceStack = new StackLayout();
            Grid.SetRow(priceStack, 1);
            Grid.SetColumn(priceStack, 2);
            priceStack.BackgroundColor = Color.Transparent;
            priceStack.SetBinding(VisualElement.IsVisibleProperty, "ShowTryAgain", converter: inverseBooleanConverter);
            priceStack.Orientation = StackOrientation.Vertical;
            priceStack.Spacing = 0;
            var plusTaxLabel = new ThemeLabel();
            plusTaxLabel.HorizontalTextAlignment = TextAlignment.End;
            plusTaxLabel.LabelStyle = ThemeLabelStyle.MembershipDesc;
            plusTaxLabel.Text = "plus tax";
            priceStack.Children.Add(plusTaxLabel);
            var priceLabel = new ThemeLabel();
            priceLabel.HorizontalTextAlignment = TextAlignment.End;
            priceLabel.LabelStyle = ThemeLabelStyle.MembershipDesc;
            priceLabel.SetBinding(Label.TextProperty, "SubscriptionsMainVM.PriceLabel");
            priceStack.Children.Add(priceLabel);
            billingGrid.Children.Add(priceStack);

            var pendingChangeStack = new StackLayout();
            Grid.SetRow(pendingChangeStack, 2);
            Grid.SetColumn(pendingChangeStack, 0);
            Grid.SetColumnSpan(pendingChangeStack, 3);
            pendingChangeStack.Margin = new Thickness(0, 20, 0, 20);
            pendingChangeStack.SetBinding(VisualElement.IsVisibleProperty, "SubscriptionsMainVM.HasPendingChange");
            var pendingChangeView = new PendingSubscriptionChangeView();
            pendingChangeView.SetBinding(BindableObject.BindingContextProperty, "SubscriptionsMainVM");
            pendingChangeStack.Children.Add(pendingChangeView);
            billingGrid.Children.Add(pendingChangeStack);

            Grid.SetRow(cardImage, 3);
            Grid.SetColumn(cardImage, 0);
            cardImage.Margin = new Thickness(0, 10, 0, 10);
            cardImage.HorizontalOptions = LayoutOptions.Start;
            cardImage.SetBinding(VisualElement.IsVisibleProperty, "ShowTryAgain", converter: inverseBooleanConverter);
            cardImage.SetBinding(Image.SourceProperty, "ManageMembershipInfo.BillingPaymentType", converter: creditCardToImageConverter);
            billingGrid.Children.Add(cardImage);

            var paymentDetailsStack = new StackLayout();
            Grid.SetRow(paymentDetailsStack, 3);
            Grid.SetColumn(paymentDetailsStack, 1);
            Grid.SetColumnSpan(paymentDetailsStack, 2);
            paymentDetailsStack.Margin = new Thickness(0, 10, 0, 0);
            paymentDetailsStack.HorizontalOptions = LayoutOptions.Start;
            paymentDetailsStack.SetBinding(VisualElement.IsVisibleProperty, "ShowTryAgain", converter: inverseBooleanConverter);
            paymentDetailsStack.Orientation = StackOrientation.Vertical;
            var paymentNameLabel = new ThemeLabel();
            paymentNameLabel.HorizontalOptions = LayoutOptions.Start;
            paymentNameLabel.LabelStyle = ThemeLabelStyle.Subtitle;
            paymentNameLabel.SetBinding(Label.TextProperty, "ManageMembershipInfo.BillingPaymentName");
            paymentDetailsStack.Children.Add(paymentNameLabel);

            var paymentNumberStack = new StackLayout();
            paymentNumberStack.Orientation = StackOrientation.Horizontal;
            paymentNumberStack.Spacing = 10;
            var paymentNumberLabel = new ThemeLabel();
            paymentNumberLabel.HorizontalOptions = LayoutOptions.Start;
            paymentNumberLabel.LabelStyle = ThemeLabelStyle.Subtitle;
            paymentNumberLabel.SetBinding(Label.TextProperty, "ManageMembershipInfo.BillingPaymentNumber");
            paymentNumberStack.Children.Add(paymentNumberLabel);
            var paymentErrorLabel = new ThemeLabel();
            paymentErrorLabel.FontAttributes = FontAttributes.Bold;
            paymentErrorLabel.HorizontalOptions = LayoutOptions.Start;
            paymentErrorLabel.SetBinding(VisualElement.IsVisibleProperty, "SubscriptionsMainVM.ShowInvalidPayment");
            paymentErrorLabel.LabelStyle = ThemeLabelStyle.Subtitle;
            paymentErrorLabel.SetBinding(Label.TextProperty, "SubscriptionsMainVM.PaymentErrorText");
            paymentNumberStack.Children.Add(paymentErrorLabel);
            paymentDetailsStack.Children.Add(paymentNumberStack);
            billingGrid.Children.Add(paymentDetailsStack);

            Grid.SetRow(warningIcon, 2);
            Grid.SetColumn(warningIcon, 0);
            warningIcon.Margin = new Thickness(0, -25, -5, 10);
            warningIcon.HeightRequest = 12;
            warningIcon.HorizontalOptions = LayoutOptions.End;
            warningIcon.SetBinding(VisualElement.IsVisibleProperty, "SubscriptionsMainVM.ShowInvalidPayment");
            warningIcon.SetDynamicResource(Image.SourceProperty, "warningOverlayIcon");
            warningIcon.WidthRequest = 14;
            billingGrid.Children.Add(warningIcon);
            paymentInfoStack.Children.Add(billingGrid);
            fullInfoStack.Children.Add(paymentInfoStack);

            var paymentSeparator = new BoxView();
            paymentSeparator.Margin = new Thickness(0, 20, 0, 0);
            paymentSeparator.SetDynamicResource(VisualElement.BackgroundColorProperty, "separatorColor");
            paymentSeparator.HeightRequest = 1;
            paymentSeparator.HorizontalOptions = LayoutOptions.Fill;
            paymentSeparator.SetBinding(VisualElement.IsVisibleProperty, "ShowPaymentInfo");
            fullInfoStack.Children.Add(paymentSeparator);

            // Actions
            var editPaymentLabel = new ThemeLabel();
            editPaymentLabel.Margin = new Thickness(0, 10, 0, 0);
            editPaymentLabel.HorizontalOptions = LayoutOptions.End;
            editPaymentLabel.LabelStyle = ThemeLabelStyle.CTAText;
            editPaymentLabel.Text = "Edit Payment";
            var editPaymentTap = new TapGestureRecognizer();
            editPaymentTap.SetBinding(TapGestureRecognizer.CommandProperty, "SubscriptionsMainVM.EditPayment");
            editPaymentLabel.GestureRecognizers.Add(editPaymentTap);
            fullInfoStack.Children.Add(editPaymentLabel);

            var billingHistoryLabel = new ThemeLabel();
            billingHistoryLabel.Margin = new Thickness(0, 20, 0, 0);
            billingHistoryLabel.HorizontalOptions = LayoutOptions.End;
            billingHistoryLabel.LabelStyle = ThemeLabelStyle.CTAText;
            billingHistoryLabel.Text = "Billing History";
            var billingHistoryTap = new TapGestureRecognizer();
            billingHistoryTap.SetBinding(TapGestureRecognizer.CommandProperty, "SubscriptionsMainVM.ShowBillingHistory");
            billingHistoryLabel.GestureRecognizers.Add(billingHistoryTap);
            fullInfoStack.Children.Add(billingHistoryLabel);

            var resumeLabel = new ThemeLabel();
            resumeLabel.Margin = new Thickness(0, 20, 0, 0);
            resumeLabel.HorizontalOptions = LayoutOptions.End;
            resumeLabel.SetBinding(VisualElement.IsVisibleProperty, "SubscriptionsMainVM.ShowResumeMembershipButton");
            resumeLabel.LabelStyle = ThemeLabelStyle.CTAText;
            resumeLabel.Text = "Resume Membership";
            var resumeTap = new TapGestureRecognizer();
            resumeTap.SetBinding(TapGestureRecognizer.CommandProperty, "SubscriptionsMainVM.ResumeMembership");
            resumeLabel.GestureRecognizers.Add(resumeTap);
            fullInfoStack.Children.Add(resumeLabel);

            var upgradeLabel = new ThemeLabel();
            upgradeLabel.Margin = new Thickness(0, 20, 0, 0);
            upgradeLabel.HorizontalOptions = LayoutOptions.End;
            upgradeLabel.SetBinding(VisualElement.IsVisibleProperty, "SubscriptionsMainVM.ShowUpgradeCallToAction");
            upgradeLabel.LabelStyle = ThemeLabelStyle.CTAText;
            upgradeLabel.Text = "Upgrade Membership";
            var upgradeTap = new TapGestureRecognizer();
            upgradeTap.SetBinding(TapGestureRecognizer.CommandProperty, "SubscriptionsMainVM.UpgradeMembership");
            upgradeLabel.GestureRecognizers.Add(upgradeTap);
            fullInfoStack.Children.Add(upgradeLabel);

            var delayBillingLabel = new ThemeLabel();
            delayBillingLabel.Margin = new Thickness(0, 20, 0, 0);
            delayBillingLabel.HorizontalOptions = LayoutOptions.End;
            delayBillingLabel.SetBinding(VisualElement.IsVisibleProperty, "SubscriptionsMainVM.CanDelayBilling");
            delayBillingLabel.LabelStyle = ThemeLabelStyle.CTAText;
            delayBillingLabel.Text = "Delay Billing";
            var delayBillingTap = new TapGestureRecognizer();
            delayBillingTap.SetBinding(TapGestureRecognizer.CommandProperty, "SubscriptionsMainVM.DelayBilling");
            delayBillingLabel.GestureRecognizers.Add(delayBillingTap);
            fullInfoStack.Children.Add(delayBillingLabel);

            var pauseLabel = new ThemeLabel();
            pauseLabel.Margin = new Thickness(0, 20, 0, 0);
            pauseLabel.HorizontalOptions = LayoutOptions.End;
            pauseLabel.SetBinding(VisualElement.IsVisibleProperty, "SubscriptionsMainVM.CanPause");
            pauseLabel.LabelStyle = ThemeLabelStyle.CTAText;
            pauseLabel.Text = "Pause Membership";
            var pauseTap = new TapGestureRecognizer();
            pauseTap.SetBinding(TapGestureRecognizer.CommandProperty, "SubscriptionsMainVM.PauseMembership");
            pauseLabel.GestureRecognizers.Add(pauseTap);
            fullInfoStack.Children.Add(pauseLabel);

            var switchLabel = new ThemeLabel();
            switchLabel.Margin = new Thickness(0, 20, 0, 0);
            switchLabel.HorizontalOptions = LayoutOptions.End;
            switchLabel.SetBinding(VisualElement.IsVisibleProperty, "SubscriptionsMainVM.ShowChangeMembership");
            switchLabel.LabelStyle = ThemeLabelStyle.CTAText;
            switchLabel.Text = "Switch Membership";
            var switchTap = new TapGestureRecognizer();
            switchTap.SetBinding(TapGestureRecognizer.CommandProperty, "SubscriptionsMainVM.ChangeMembership");
            switchLabel.GestureRecognizers.Add(switchTap);
            fullInfoStack.Children.Add(switchLabel);

            var cancelLabel = new ThemeLabel();
            cancelLabel.Margin = new Thickness(0, 20, 0, 0);
            cancelLabel.HorizontalOptions = LayoutOptions.End;
            cancelLabel.SetBinding(VisualElement.IsVisibleProperty, "SubscriptionsMainVM.CanCancel");
            cancelLabel.LabelStyle = ThemeLabelStyle.CTAText;
            cancelLabel.Text = "Cancel Membership";
            var cancelTap = new TapGestureRecognizer();
            cancelTap.SetBinding(TapGestureRecognizer.CommandProperty, "SubscriptionsMainVM.CancelMembership");
            cancelLabel.GestureRecognizers.Add(cancelTap);
            fullInfoStack.Children.Add(cancelLabel);

            expandedInfoStack.Children.Add(fullInfoStack);
            rootStack.Children.Add(expandedInfoStack);
            Content = rootStack;
        }
    }
}
