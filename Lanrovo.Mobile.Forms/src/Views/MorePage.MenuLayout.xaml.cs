/*
 * Builds the page's menu in code as a vertical stack of horizontal rows, each showing a caption
 * and running a view-model command when tapped. InitializeRuntimeComponent adds the rows in
 * display order, calling CreateMenuRow for each one. CreateMenuRow derives the caption from the
 * command's name and can bind the row's visibility to a boolean property. A few rows get extra
 * children, such as a badge, a bound caption label or an icon. The finished stack is wrapped in a
 * ScrollView, which becomes the page content.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class MorePage : TalvabexContentPage<MoreViewModel>, ITalvabexScrollableView
    {
        /// <summary>
        /// These rows and parts are kept in fields rather than locals, so other members of this
        /// partial class can reach them after the layout is built.
        /// </summary>
        StackLayout SignInLayout, RegisterLayout, SignOutLayout, GuestServicesLayout;
        Label GuestServicesLabel;
        Image GuestServicesExpandIcon;
        ScrollView ScrollView;

        // The page has no XAML: its layout is built in code.
        void InitializeComponent() => InitializeRuntimeComponent();

        void InitializeRuntimeComponent()
        {
            // Children are added top to bottom, so the order of the Add calls below is the order
            // shown on screen.
            var menu = new StackLayout();

            SignInLayout = CreateMenuRow(nameof(MoreViewModel.SignInCommand));
            menu.Children.Add(SignInLayout);

            RegisterLayout = CreateMenuRow(nameof(MoreViewModel.RegisterCommand));
            menu.Children.Add(RegisterLayout);

            menu.Children.Add(CreateMenuRow(nameof(MoreViewModel.ShowYourRewardsCommand)));
            menu.Children.Add(CreateMenuRow(nameof(MoreViewModel.ShowYourAccountCommand)));
            menu.Children.Add(CreateMenuRow(nameof(MoreViewModel.ShowYourTicketsCommand)));
            menu.Children.Add(CreateMenuRow(nameof(MoreViewModel.OrderConcessionsCommand), nameof(MoreViewModel.FoodAndDrinkVisible)));
            menu.Children.Add(CreateMenuRow(nameof(MoreViewModel.ShowMerchandiseCommand)));
            menu.Children.Add(CreateMenuRow(nameof(MoreViewModel.ShowWatchListCommand), nameof(MoreViewModel.WatchListVisible)));

            // This separator binds to the same WatchListVisible property as the row above, so the
            // two hide and show together.
            var watchListSeparator = new BoxView();
            watchListSeparator.SetBinding(IsVisibleProperty, nameof(MoreViewModel.WatchListVisible));
            menu.Children.Add(watchListSeparator);

            menu.Children.Add(CreateMenuRow(nameof(MoreViewModel.ShowGiftCardsCommand)));
            menu.Children.Add(CreateMenuRow(nameof(MoreViewModel.ShowPrivateEventsCommand)));

            var notificationsRow = CreateMenuRow(nameof(MoreViewModel.ShowNotificationsCommand));
            // The badge is added after the caption label, so it sits to the caption's right in the
            // horizontal row. Its visibility follows ShowNotificationsBadge.
            var notificationsBadge = new BoxView();
            notificationsBadge.SetBinding(IsVisibleProperty, nameof(MoreViewModel.ShowNotificationsBadge));
            notificationsRow.Children.Add(notificationsBadge);
            menu.Children.Add(notificationsRow);

            menu.Children.Add(CreateMenuRow(nameof(MoreViewModel.ShowRefundCommand)));
            menu.Children.Add(CreateMenuRow(nameof(MoreViewModel.ShowGiftCardBalanceCommand)));

            // The label and icon are created empty; this method sets neither their text nor their
            // image source.
            GuestServicesLabel = new Label();
            GuestServicesExpandIcon = new Image();
            GuestServicesLayout = CreateMenuRow(nameof(MoreViewModel.ShowGuestServiceOptionsCommand));
            GuestServicesLayout.Children.Add(GuestServicesLabel);
            GuestServicesLayout.Children.Add(GuestServicesExpandIcon);
            menu.Children.Add(GuestServicesLayout);

            menu.Children.Add(CreateMenuRow(nameof(MoreViewModel.ShowDontSellMyInfoCommand)));
            menu.Children.Add(CreateMenuRow(nameof(MoreViewModel.ShowTermsAndConditionsCommand)));
            menu.Children.Add(CreateMenuRow(nameof(MoreViewModel.ShowPrivacyPolicyCommand)));
            menu.Children.Add(CreateMenuRow(nameof(MoreViewModel.ShowMpaaRatingCommand)));
            menu.Children.Add(CreateMenuRow(nameof(MoreViewModel.ShowAboutAppCommand)));
            menu.Children.Add(CreateMenuRow(nameof(MoreViewModel.ShowFaqsCommand)));
            menu.Children.Add(CreateMenuRow(nameof(MoreViewModel.ShowContactCommand)));

            var testingSeparator = new BoxView();
            testingSeparator.SetBinding(IsVisibleProperty, nameof(MoreViewModel.ShowTestingMenuItem));
            menu.Children.Add(testingSeparator);

            menu.Children.Add(CreateMenuRow(nameof(MoreViewModel.ShowTestingCommand), nameof(MoreViewModel.ShowTestingMenuItem)));
            menu.Children.Add(CreateMenuRow(nameof(MoreViewModel.ShowSettingsCommand)));

            var themeRow = CreateMenuRow(nameof(MoreViewModel.ShowThemeSettingsCommand));
            var darkThemeLabel = new Label();
            // This label's text follows DarkThemeOnCaption and appears after the row's own
            // caption.
            darkThemeLabel.SetBinding(Label.TextProperty, nameof(MoreViewModel.DarkThemeOnCaption));
            themeRow.Children.Add(darkThemeLabel);
            menu.Children.Add(themeRow);

            SignOutLayout = CreateMenuRow(nameof(MoreViewModel.SignOutCommand));
            menu.Children.Add(SignOutLayout);

            // Wrapping the menu in a ScrollView lets the list scroll when it is taller than the
            // screen.
            ScrollView = new ScrollView { Content = menu };
            Content = ScrollView;
        }

        /// <summary>
        /// Both paths are binding paths resolved against the BindingContext the row inherits.
        /// Passing them through nameof keeps them checked against MoreViewModel at compile time.
        /// When visiblePath is null, the row keeps its default visibility.
        /// </summary>
        StackLayout CreateMenuRow(string commandPath, string visiblePath = null)
        {
            var row = new StackLayout { Orientation = StackOrientation.Horizontal };
            if (visiblePath != null)
            {
                row.SetBinding(IsVisibleProperty, visiblePath);
            }

            // The caption comes from the command's name: ShowYourRewardsCommand reads "Your Rewards".
            row.Children.Add(new Label { Text = System.Text.RegularExpressions.Regex.Replace(commandPath.Replace("Command", "").Replace("Show", ""), "\\B([A-Z])", " $1") });

            var tap = new TapGestureRecognizer();
            // The command is bound rather than assigned, so a tap runs whatever command object the
            // view model currently exposes under that name.
            tap.SetBinding(TapGestureRecognizer.CommandProperty, commandPath);
            row.GestureRecognizers.Add(tap);
            return row;
        }
    }
}
