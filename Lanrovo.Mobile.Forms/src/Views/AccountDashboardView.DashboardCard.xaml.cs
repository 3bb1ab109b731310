/*
 * Builds the account dashboard card in code: a member header with QR code, a showtime countdown,
 * an expand toggle, a row of totals, expiration messages and account sections. Every part binds by
 * property path to the inherited binding context, and taps forward to commands on it. The
 * "IsMCPTier" flag switches the platinum look through themed labels and data triggers.
 */
using System.Collections.Generic;
using Lanrovo.Framework;
using Lanrovo.Mobile.Forms.CustomElements;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class AccountDashboardView : TalvabexContentView
    {
        private AccountDashboardView dashboardAccount;
        private Grid memberRewardsGrid, gridAccountItems;
        private StackLayout layoutRewards, layoutMessages, toggleLayout, PointStack;
        private DynamicThemeLabel memberStatus, memberType;
        private Image qrCodeImage, ExpandedRewardsImage;
        private TalvabexCountDownView ShowtimeCountDownView;
        private SectionTryAgainView SectionTryAgainView;

        /// <summary>
        /// Builds one row of the expiration messages: the message's text.
        /// </summary>
        private class ExpirationMessageTemplate
        {
            internal object[] parentValues;
            internal AccountDashboardView root;

            internal object LoadDataTemplate()
            {
                var label = new DynamicThemeLabel();
                // The source is the dashboard's context, so each row follows the dashboard's tier
                // flag rather than a property of its message item.
                label.SetBinding(DynamicThemeLabel.IsSelectedProperty, new Binding("IsMCPTier", source: root.BindingContext));
                label.SetValue(DynamicThemeLabel.NormalLabelStyleProperty, ThemeLabelStyle.CTAText);
                label.SetValue(DynamicThemeLabel.SelectedLabelStyleProperty, ThemeLabelStyle.CTATextPlatinum);
                // This path resolves against the row's own item from ExpirationMessages.
                label.SetBinding(Label.TextProperty, "Message");
                return label;
            }
        }

        /// <summary>
        /// Assigns the fields while it builds the tree, so they stay null until this runs.
        /// </summary>
        private void InitializeComponent()
        {
            DynamicThemeLabel CreateThemeLabel(ThemeLabelStyle normalStyle, ThemeLabelStyle selectedStyle)
            {
                var label = new DynamicThemeLabel();
                label.SetBinding(DynamicThemeLabel.IsSelectedProperty, "IsMCPTier");
                label.SetValue(DynamicThemeLabel.NormalLabelStyleProperty, normalStyle);
                label.SetValue(DynamicThemeLabel.SelectedLabelStyleProperty, selectedStyle);
                return label;
            }

            TapGestureRecognizer CreateTap(string commandPath)
            {
                var tap = new TapGestureRecognizer();
                tap.SetBinding(TapGestureRecognizer.CommandProperty, commandPath);
                return tap;
            }

            StackLayout CreateTotalLayout(int column, string commandPath)
            {
                var layout = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    Spacing = 10d,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                Grid.SetRow(layout, 0);
                Grid.SetColumn(layout, column);
                layout.GestureRecognizers.Add(CreateTap(commandPath));
                return layout;
            }

            dashboardAccount = this;

            Resources.Add("InvertBoolean", new InvertedBoolConverter());

            var card = new PancakeView
            {
                Margin = new Thickness(0d, 0d, 0d, 3d),
                Padding = new Thickness(0d),
                CornerRadius = new CornerRadius(0d, 0d, 10d, 10d),
                Shadow = new DropShadow
                {
                    Opacity = 0.1f,
                    Offset = new Point(10d, 10d),
                    Color = Color.Black
                }
            };
            card.SetDynamicResource(VisualElement.BackgroundColorProperty, "cardBackgroundColor");
            card.SetDynamicResource(PancakeView.BorderProperty, "cardBackgroundColor");
            card.SetBinding(VisualElement.IsVisibleProperty, "ShowDashboard");

            var iosBorderColor = new OnPlatform<Color>();
            iosBorderColor.Platforms.Add(new On { Platform = new List<string> { "iOS" }, Value = "Transparent" });
            var platinumCardTrigger = new DataTrigger(typeof(PancakeView))
            {
                Binding = new Binding("IsMCPTier"),
                Value = "True"
            };
            platinumCardTrigger.Setters.Add(new Setter { Property = PancakeView.BorderProperty, Value = iosBorderColor });
            card.Triggers.Add(platinumCardTrigger);

            var cardGrid = new Grid();
            cardGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            cardGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var platinumBackground = new ContentView
            {
                ControlTemplate = (ControlTemplate)Application.Current.Resources["PlatinumGradientControlTemplate"]
            };
            Grid.SetRow(platinumBackground, 0);
            Grid.SetColumn(platinumBackground, 0);
            platinumBackground.SetBinding(VisualElement.IsVisibleProperty, "IsMCPTier");
            cardGrid.Children.Add(platinumBackground);

            memberRewardsGrid = new Grid
            {
                Margin = new Thickness(10d, 25d, 10d, 15d),
                ColumnSpacing = 0d,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(memberRewardsGrid, 0);
            Grid.SetColumn(memberRewardsGrid, 0);
            memberRewardsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(80d, GridUnitType.Star) });
            memberRewardsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20d, GridUnitType.Star) });
            memberRewardsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            memberRewardsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            memberRewardsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            memberRewardsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            // Member header: avatar, name, program and status
            var memberHeaderGrid = new Grid
            {
                ColumnSpacing = 10d,
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            Grid.SetRow(memberHeaderGrid, 0);
            Grid.SetColumn(memberHeaderGrid, 0);
            memberHeaderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            memberHeaderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            memberHeaderGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var avatarImage = new Image
            {
                HeightRequest = 45d,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 45d
            };
            Grid.SetRow(avatarImage, 0);
            Grid.SetColumn(avatarImage, 0);
            avatarImage.SetDynamicResource(Image.SourceProperty, "member_dashboard_avatar");
            var platinumAvatarTrigger = new DataTrigger(typeof(Image))
            {
                Binding = new Binding("IsMCPTier"),
                Value = "True"
            };
            platinumAvatarTrigger.Setters.Add(new Setter { Property = Image.SourceProperty, Value = new Xamarin.Forms.Internals.DynamicResource("member_dashboard_avatar_mcp") });
            avatarImage.Triggers.Add(platinumAvatarTrigger);
            var standardAvatarTrigger = new DataTrigger(typeof(Image))
            {
                Binding = new Binding("IsMCPTier"),
                Value = "False"
            };
            standardAvatarTrigger.Setters.Add(new Setter { Property = Image.SourceProperty, Value = new Xamarin.Forms.Internals.DynamicResource("member_dashboard_avatar") });
            avatarImage.Triggers.Add(standardAvatarTrigger);
            memberHeaderGrid.Children.Add(avatarImage);

            var memberInfoLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Orientation = StackOrientation.Vertical,
                Spacing = 2d,
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            Grid.SetRow(memberInfoLayout, 0);
            Grid.SetColumn(memberInfoLayout, 1);

            var memberNameLabel = CreateThemeLabel(ThemeLabelStyle.Header, ThemeLabelStyle.HeaderPlatinum);
            memberNameLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
            memberNameLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
            memberNameLabel.SetBinding(Label.TextProperty, "CustomerFullName");
            memberInfoLayout.Children.Add(memberNameLabel);

            var memberDetailsLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Orientation = StackOrientation.Horizontal,
                Spacing = 5d,
                VerticalOptions = LayoutOptions.StartAndExpand
            };

            memberType = CreateThemeLabel(ThemeLabelStyle.MembershipDesc, ThemeLabelStyle.MembershipDescPlatinum);
            memberType.HorizontalOptions = LayoutOptions.StartAndExpand;
            memberType.VerticalOptions = LayoutOptions.CenterAndExpand;
            memberType.SetBinding(Label.TextProperty, "DashProgramDisplayName");
            memberDetailsLayout.Children.Add(memberType);

            memberStatus = CreateThemeLabel(ThemeLabelStyle.CTAText, ThemeLabelStyle.CTATextPlatinum);
            memberStatus.FontSize = 11d;
            memberStatus.HorizontalOptions = LayoutOptions.StartAndExpand;
            memberStatus.VerticalOptions = LayoutOptions.CenterAndExpand;
            memberStatus.SetBinding(VisualElement.IsVisibleProperty, "HasStatusDetails");
            memberStatus.SetBinding(Label.TextProperty, "CustomerAccountDashStatus");
            memberDetailsLayout.Children.Add(memberStatus);

            memberInfoLayout.Children.Add(memberDetailsLayout);
            memberHeaderGrid.Children.Add(memberInfoLayout);
            memberRewardsGrid.Children.Add(memberHeaderGrid);

            // Member QR code
            var qrCodeLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 3d
            };
            Grid.SetRow(qrCodeLayout, 0);
            Grid.SetColumn(qrCodeLayout, 1);
            qrCodeLayout.GestureRecognizers.Add(CreateTap("QRCodeSelectedCommand"));

            qrCodeImage = new Image
            {
                AutomationId = "qrCode",
                BackgroundColor = Color.Black,
                HeightRequest = 27d,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Start,
                WidthRequest = 27d
            };
            AutomationProperties.SetIsInAccessibleTree(qrCodeImage, true);
            AutomationProperties.SetHelpText(qrCodeImage, "Member QR Code");
            qrCodeLayout.Children.Add(qrCodeImage);

            var memberIdLabel = CreateThemeLabel(ThemeLabelStyle.MembershipDesc, ThemeLabelStyle.MembershipDescPlatinum);
            memberIdLabel.FontSize = 11d;
            memberIdLabel.HorizontalOptions = LayoutOptions.CenterAndExpand;
            memberIdLabel.Text = "Member ID";
            memberIdLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
            qrCodeLayout.Children.Add(memberIdLabel);

            memberRewardsGrid.Children.Add(qrCodeLayout);

            // Showtime countdown
            ShowtimeCountDownView = new TalvabexCountDownView
            {
                Margin = new Thickness(0d, 0d, 0d, 10d),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                IsVisible = false
            };
            Grid.SetRow(ShowtimeCountDownView, 1);
            Grid.SetColumn(ShowtimeCountDownView, 0);
            Grid.SetColumnSpan(ShowtimeCountDownView, 2);
            ShowtimeCountDownView.SetValue(TalvabexCountDownView.CountDownCompletedMessageProperty, "Your Tickets and More for Today");
            ShowtimeCountDownView.SetBinding(TalvabexCountDownView.CountDownShowtimesProperty, "CountDownViewModel.ConfirmedShowtimes");
            ShowtimeCountDownView.SetValue(TalvabexCountDownView.CountingDownMessageProperty, "Until Showtime");
            ShowtimeCountDownView.SetValue(TalvabexCountDownView.HourLabelProperty, "hr");
            ShowtimeCountDownView.SetValue(TalvabexCountDownView.MinuteLabelProperty, "min");
            ShowtimeCountDownView.SetValue(TalvabexCountDownView.MinutesToDisplayMessageAfterCountDownProperty, 20);
            ShowtimeCountDownView.SetBinding(TalvabexCountDownView.TimerElapsedIntervalProperty, "CountDownViewModel.TimerElapsedInterval");
            ShowtimeCountDownView.GestureRecognizers.Add(CreateTap("ToggleRewardsPanelCommand"));
            memberRewardsGrid.Children.Add(ShowtimeCountDownView);

            // Expand / collapse toggle
            toggleLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                MinimumHeightRequest = 50d,
                MinimumWidthRequest = 60d,
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 110d
            };
            Grid.SetRow(toggleLayout, 2);
            Grid.SetColumn(toggleLayout, 0);
            Grid.SetColumnSpan(toggleLayout, 2);
            toggleLayout.GestureRecognizers.Add(CreateTap("ToggleRewardsPanelCommand"));

            ExpandedRewardsImage = new Image
            {
                AutomationId = "ExpandedRewards",
                HorizontalOptions = LayoutOptions.Center,
                MinimumHeightRequest = 50d,
                VerticalOptions = LayoutOptions.Center
            };
            ExpandedRewardsImage.SetDynamicResource(Image.SourceProperty, "expandImage");
            toggleLayout.Children.Add(ExpandedRewardsImage);
            memberRewardsGrid.Children.Add(toggleLayout);

            // Rewards panel
            layoutRewards = new StackLayout
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                MinimumHeightRequest = 10d,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(layoutRewards, 3);
            Grid.SetColumn(layoutRewards, 0);
            Grid.SetColumnSpan(layoutRewards, 2);
            layoutRewards.SetBinding(VisualElement.IsVisibleProperty, "ShowAccountItems");

            var rewardsContent = new StackLayout
            {
                Orientation = StackOrientation.Vertical
            };

            gridAccountItems = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 10d,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            gridAccountItems.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            gridAccountItems.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            gridAccountItems.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(25d, GridUnitType.Star) });
            gridAccountItems.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(25d, GridUnitType.Star) });
            gridAccountItems.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(25d, GridUnitType.Star) });
            gridAccountItems.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(25d, GridUnitType.Star) });

            PointStack = CreateTotalLayout(0, "HistorySelectedCommand");
            var pointsValueLabel = CreateThemeLabel(ThemeLabelStyle.DashboardTitle, ThemeLabelStyle.DashboardTitlePlatinum);
            pointsValueLabel.LabelStyle = ThemeLabelStyle.DashboardTitle;
            pointsValueLabel.HorizontalOptions = LayoutOptions.Center;
            pointsValueLabel.VerticalOptions = LayoutOptions.Center;
            pointsValueLabel.SetBinding(Label.TextProperty, "PointsAvailableString");
            PointStack.Children.Add(pointsValueLabel);
            var pointsLabel = CreateThemeLabel(ThemeLabelStyle.DashboardDescription, ThemeLabelStyle.DashboardDescriptionPlatinum);
            pointsLabel.LabelStyle = ThemeLabelStyle.DashboardDescription;
            pointsLabel.HorizontalOptions = LayoutOptions.Center;
            pointsLabel.Text = "Points";
            pointsLabel.VerticalOptions = LayoutOptions.Center;
            PointStack.Children.Add(pointsLabel);
            gridAccountItems.Children.Add(PointStack);

            var rewardsLayout = CreateTotalLayout(1, "RewardsSelectedCommand");
            var rewardsValueLabel = CreateThemeLabel(ThemeLabelStyle.DashboardTitle, ThemeLabelStyle.DashboardTitlePlatinum);
            rewardsValueLabel.BackgroundColor = Color.Transparent;
            rewardsValueLabel.HorizontalOptions = LayoutOptions.Center;
            rewardsValueLabel.VerticalOptions = LayoutOptions.Center;
            rewardsValueLabel.SetBinding(Label.TextProperty, "TotalRedeemedRewardsCountString");
            rewardsLayout.Children.Add(rewardsValueLabel);
            var rewardsLabel = CreateThemeLabel(ThemeLabelStyle.DashboardDescription, ThemeLabelStyle.DashboardDescriptionPlatinum);
            rewardsLabel.LabelStyle = ThemeLabelStyle.DashboardDescription;
            rewardsLabel.HorizontalOptions = LayoutOptions.Center;
            rewardsLabel.Text = "Rewards";
            rewardsLabel.VerticalOptions = LayoutOptions.Center;
            rewardsLayout.Children.Add(rewardsLabel);
            gridAccountItems.Children.Add(rewardsLayout);

            var creditsLayout = CreateTotalLayout(2, "PassesSelectedCommand");
            var creditsValueLabel = CreateThemeLabel(ThemeLabelStyle.DashboardTitle, ThemeLabelStyle.DashboardTitlePlatinum);
            creditsValueLabel.HorizontalOptions = LayoutOptions.Center;
            creditsValueLabel.VerticalOptions = LayoutOptions.Center;
            creditsValueLabel.SetBinding(Label.TextProperty, "PassesAvailableString");
            creditsLayout.Children.Add(creditsValueLabel);
            var creditsLabel = CreateThemeLabel(ThemeLabelStyle.DashboardDescription, ThemeLabelStyle.DashboardDescriptionPlatinum);
            Grid.SetRow(creditsLabel, 1);
            Grid.SetColumn(creditsLabel, 2);
            creditsLabel.HorizontalOptions = LayoutOptions.Center;
            creditsLabel.Text = "Credits";
            creditsLabel.VerticalOptions = LayoutOptions.Center;
            creditsLayout.Children.Add(creditsLabel);
            gridAccountItems.Children.Add(creditsLayout);

            var ticketsLayout = CreateTotalLayout(3, "ShowYourTicketsCommand");
            var ticketsValueLabel = CreateThemeLabel(ThemeLabelStyle.DashboardTitle, ThemeLabelStyle.DashboardTitlePlatinum);
            Grid.SetRow(ticketsValueLabel, 0);
            Grid.SetColumn(ticketsValueLabel, 3);
            ticketsValueLabel.HorizontalOptions = LayoutOptions.Center;
            ticketsValueLabel.VerticalOptions = LayoutOptions.Center;
            ticketsValueLabel.SetBinding(Label.TextProperty, "TicketsAvailableString");
            ticketsLayout.Children.Add(ticketsValueLabel);
            var ticketsLabel = CreateThemeLabel(ThemeLabelStyle.DashboardDescription, ThemeLabelStyle.DashboardDescriptionPlatinum);
            Grid.SetRow(ticketsLabel, 1);
            Grid.SetColumn(ticketsLabel, 3);
            ticketsLabel.HorizontalOptions = LayoutOptions.Center;
            ticketsLabel.Text = "Tickets";
            ticketsLabel.VerticalOptions = LayoutOptions.Center;
            ticketsLayout.Children.Add(ticketsLabel);
            gridAccountItems.Children.Add(ticketsLayout);

            // Expiration messages
            layoutMessages = new StackLayout
            {
                Padding = new Thickness(15d, 10d, 0d, 5d),
                IsVisible = true,
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(layoutMessages, 1);
            Grid.SetColumn(layoutMessages, 0);
            Grid.SetColumnSpan(layoutMessages, 4);

            var messagesRepeater = new RepeaterView();
            messagesRepeater.SetValue(FlexLayout.DirectionProperty, FlexDirection.Column);
            messagesRepeater.SetBinding(RepeaterView.ItemsSourceProperty, "ExpirationMessages");
            var messageTemplateLoader = new ExpirationMessageTemplate
            {
                root = this
            };
            var messageTemplate = new DataTemplate(messageTemplateLoader.LoadDataTemplate);
            messageTemplateLoader.parentValues = new object[]
            {
                messageTemplate, messagesRepeater, layoutMessages, gridAccountItems, rewardsContent,
                layoutRewards, memberRewardsGrid, cardGrid, card, this
            };
            messagesRepeater.SetValue(RepeaterView.ItemTemplateProperty, messageTemplate);
            layoutMessages.Children.Add(messagesRepeater);
            gridAccountItems.Children.Add(layoutMessages);

            rewardsContent.Children.Add(gridAccountItems);

            // Account sections
            var sectionsLayout = new StackLayout();
            sectionsLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowTryAgain", converter: (IValueConverter)Resources["InvertBoolean"]));

            var ticketsForTodaySection = new TicketsForTodaySectionTemplate();
            ticketsForTodaySection.SetBinding(VisualElement.IsVisibleProperty, "DisplayYourTickets");
            sectionsLayout.Children.Add(ticketsForTodaySection);

            var couponRewardsSection = new YourCouponRewardsSectionTemplate();
            couponRewardsSection.SetBinding(VisualElement.IsVisibleProperty, "ShowCouponRewards");
            sectionsLayout.Children.Add(couponRewardsSection);

            var giftCardsSection = new YourGiftCardsSectionTemplate();
            giftCardsSection.SetBinding(VisualElement.IsVisibleProperty, "ShowGiftCards");
            sectionsLayout.Children.Add(giftCardsSection);

            var passesSection = new YourPassesSectionTemplate();
            passesSection.SetBinding(VisualElement.IsVisibleProperty, "ShowDFBPasses");
            sectionsLayout.Children.Add(passesSection);

            rewardsContent.Children.Add(sectionsLayout);

            this.SectionTryAgainView = new SectionTryAgainView
            {
                Margin = new Thickness(0d, 20d),
                BindingContext = null
            };
            this.SectionTryAgainView.SetBinding(VisualElement.IsVisibleProperty, "ShowTryAgain");
            rewardsContent.Children.Add(this.SectionTryAgainView);

            layoutRewards.Children.Add(rewardsContent);
            memberRewardsGrid.Children.Add(layoutRewards);

            cardGrid.Children.Add(memberRewardsGrid);
            card.Content = cardGrid;
            Content = card;
        }
    }
}
