/*
 * Builds the ticket confirmation page's view tree in code and ties every control to the page's
 * view model through bindings, so the controls hold no values of their own and show whatever the
 * inherited binding context supplies. CreateConfirmationDetails stacks the header labels and then
 * calls the ticket, refund and permissions builders. Each builder returns its own StackLayout
 * whose visibility is bound to a view model flag. The ticket and refund panels read the same
 * IsRefund path, one of them through an InvertedBoolConverter, so one shows for a refund and the
 * other otherwise. None of the builders sets a binding context, so the returned views resolve
 * their bindings only once they sit under the page.
 */
using Autofac;
using Lanrovo.Loyalty;
using Lanrovo.Mobile.Common.Interfaces;
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TicketConfirmationPage : TalvabexContentPage<BuyTicketsConfirmationViewModel>
    {
        public ToolbarItem CheckoutToolbarItem { get; set; }

        /// <summary>
        /// The order of the children here is their top-to-bottom order on screen: title, theater,
        /// pass count, then the ticket, refund and permissions panels.
        /// </summary>
        private View CreateConfirmationDetails()
        {
            var sectionTitleLabel = new Label();
            sectionTitleLabel.SetBinding(Label.TextProperty, nameof(BuyTicketsConfirmationViewModel.SectionTitle));

            var theaterNameLabel = new Label();
            theaterNameLabel.SetBinding(Label.TextProperty, nameof(BuyTicketsConfirmationViewModel.TheaterName));

            var totalPassesLabel = new Label();
            totalPassesLabel.SetBinding(Label.TextProperty, nameof(BuyTicketsConfirmationViewModel.TotalPasses));

            // The pass count label gets its own wrapper so the IsOscarsMoviePassPurchase flag can
            // hide that row without affecting the title and theater labels above it.
            var moviePassPanel = new StackLayout { Children = { totalPassesLabel } };
            moviePassPanel.SetBinding(VisualElement.IsVisibleProperty, nameof(BuyTicketsConfirmationViewModel.IsOscarsMoviePassPurchase));

            var ticketPanel = CreateTicketPanel();
            var refundPanel = CreateRefundPanel();
            var permissionsPanel = CreatePermissionsPanel();

            return new StackLayout
            {
                Children =
                {
                    sectionTitleLabel,
                    theaterNameLabel,
                    moviePassPanel,
                    ticketPanel,
                    refundPanel,
                    permissionsPanel
                }
            };
        }

        private View CreateTicketPanel()
        {
            var ticketPanel = new StackLayout();
            // This binding uses a dotted string path into a nested object rather than nameof. A
            // rename on that object is therefore not caught at compile time. The inverted
            // converter shows this panel when IsRefund is false, which is the opposite of the
            // refund panel's binding.
            ticketPanel.SetBinding(VisualElement.IsVisibleProperty, "TicketConfirmationViewModel.IsRefund", converter: new InvertedBoolConverter());

            var qrCodeDirectionsLabel = new Label();
            qrCodeDirectionsLabel.SetBinding(Label.TextProperty, nameof(BuyTicketsConfirmationViewModel.QrCodeDirections));

            var orderNumberCaption = new Label();
            // The caption and the order number label bind to the same HasOrderNumber path, so they
            // appear and disappear together.
            orderNumberCaption.SetBinding(VisualElement.IsVisibleProperty, "TicketConfirmationViewModel.HasOrderNumber");

            var orderNumberLabel = new Label();
            orderNumberLabel.SetBinding(VisualElement.IsVisibleProperty, "TicketConfirmationViewModel.HasOrderNumber");
            orderNumberLabel.SetBinding(Label.TextProperty, "TicketConfirmationViewModel.OrderNumber");

            // The tap recognizer goes on the container panel rather than on the label, so a tap
            // anywhere inside qrCodePanel runs QRCodeSelectedCommand.
            var qrCodeTap = new TapGestureRecognizer();
            qrCodeTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(BuyTicketsConfirmationViewModel.QRCodeSelectedCommand));

            var confirmationIdLabel = new Label();
            confirmationIdLabel.SetBinding(Label.TextProperty, nameof(BuyTicketsConfirmationViewModel.ConfirmationIdCaption));

            var qrCodePanel = new StackLayout { Children = { confirmationIdLabel } };
            qrCodePanel.GestureRecognizers.Add(qrCodeTap);

            var addToWalletButton = new Button();
            addToWalletButton.SetBinding(Button.CommandProperty, nameof(BuyTicketsConfirmationViewModel.AddToWalletCommand));

            // BindingContext is bound to TicketBulletin so that any content placed in this view
            // binds against that object instead of the page's view model. This method sets no
            // Content on it.
            var bulletinView = new ContentView();
            bulletinView.SetBinding(VisualElement.IsVisibleProperty, nameof(BuyTicketsConfirmationViewModel.ShowTicketBulletin));
            bulletinView.SetBinding(BindableObject.BindingContextProperty, nameof(BuyTicketsConfirmationViewModel.TicketBulletin));

            // The order of the Add calls sets the vertical order of the ticket panel's rows.
            ticketPanel.Children.Add(qrCodeDirectionsLabel);
            ticketPanel.Children.Add(orderNumberCaption);
            ticketPanel.Children.Add(orderNumberLabel);
            ticketPanel.Children.Add(qrCodePanel);
            ticketPanel.Children.Add(addToWalletButton);
            ticketPanel.Children.Add(bulletinView);
            return ticketPanel;
        }

        /// <summary>
        /// Shown only when IsRefund is true. It keeps the tappable confirmation panel and the
        /// bulletin, and it has no directions, order number or wallet button.
        /// </summary>
        private View CreateRefundPanel()
        {
            var refundPanel = new StackLayout();
            refundPanel.SetBinding(VisualElement.IsVisibleProperty, "TicketConfirmationViewModel.IsRefund");

            // This panel builds its own recognizer and bulletin view instead of reusing the ticket
            // panel's, because each instance is added to a single view.
            var qrCodeTap = new TapGestureRecognizer();
            qrCodeTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(BuyTicketsConfirmationViewModel.QRCodeSelectedCommand));

            var qrCodePanelHeaderLabel = new Label();
            qrCodePanelHeaderLabel.SetBinding(Label.TextProperty, nameof(BuyTicketsConfirmationViewModel.QRCodePanelHeader));

            var confirmationIdLabel = new Label();
            confirmationIdLabel.SetBinding(Label.TextProperty, nameof(BuyTicketsConfirmationViewModel.ConfirmationIdCaption));

            // A header label sits above the confirmation id inside the tappable area, so tapping
            // either one fires the command.
            var qrCodePanel = new StackLayout { Children = { qrCodePanelHeaderLabel, confirmationIdLabel } };
            qrCodePanel.GestureRecognizers.Add(qrCodeTap);

            var bulletinView = new ContentView();
            bulletinView.SetBinding(VisualElement.IsVisibleProperty, nameof(BuyTicketsConfirmationViewModel.ShowTicketBulletin));
            bulletinView.SetBinding(BindableObject.BindingContextProperty, nameof(BuyTicketsConfirmationViewModel.TicketBulletin));

            refundPanel.Children.Add(qrCodePanel);
            refundPanel.Children.Add(bulletinView);
            return refundPanel;
        }

        /// <summary>
        /// The panel's visibility follows ShouldPermissionPanelVisible. Its close icon and primary
        /// button hand the user's choice to view model commands.
        /// </summary>
        private View CreatePermissionsPanel()
        {
            var permissionsPanel = new StackLayout();
            permissionsPanel.SetBinding(VisualElement.IsVisibleProperty, nameof(BuyTicketsConfirmationViewModel.ShouldPermissionPanelVisible));

            var closeTap = new TapGestureRecognizer();
            closeTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(BuyTicketsConfirmationViewModel.PermissionsCloseCommand));
            // The image gets no bound Source here. It acts only as the tap target for
            // PermissionsCloseCommand.
            var closeIcon = new Image();
            closeIcon.GestureRecognizers.Add(closeTap);

            var titleLabel = new Label();
            titleLabel.SetBinding(Label.TextProperty, nameof(BuyTicketsConfirmationViewModel.PermissionsTitleText));

            var bodyLabel = new Label();
            bodyLabel.SetBinding(Label.TextProperty, nameof(BuyTicketsConfirmationViewModel.PermissionsBodyText));

            // This list has its own visibility flag nested inside the panel's flag. It shows only
            // when both ShouldPermissionPanelVisible and ShowPermissionsCheckmarkList are true.
            var checkmarkList = new StackLayout();
            checkmarkList.SetBinding(VisualElement.IsVisibleProperty, nameof(BuyTicketsConfirmationViewModel.ShowPermissionsCheckmarkList));

            var subtitleLabel = new Label();
            subtitleLabel.SetBinding(Label.TextProperty, nameof(BuyTicketsConfirmationViewModel.PermissionsSubtitleText));

            var notificationsImage = new Image();
            notificationsImage.SetBinding(Image.SourceProperty, nameof(BuyTicketsConfirmationViewModel.NotificationsPermissionsImage));

            var notificationsLabel = new Label();
            notificationsLabel.SetBinding(Label.TextProperty, nameof(BuyTicketsConfirmationViewModel.NotificationsPermissionText));

            var locationImage = new Image();
            locationImage.SetBinding(Image.SourceProperty, nameof(BuyTicketsConfirmationViewModel.BackgroundLocationPermissionImage));

            var locationLabel = new Label();
            locationLabel.SetBinding(Label.TextProperty, nameof(BuyTicketsConfirmationViewModel.LocationAllTimePermissionText));

            // Each permission is added as an image followed by its label, notifications first and
            // then location, under the subtitle.
            checkmarkList.Children.Add(subtitleLabel);
            checkmarkList.Children.Add(notificationsImage);
            checkmarkList.Children.Add(notificationsLabel);
            checkmarkList.Children.Add(locationImage);
            checkmarkList.Children.Add(locationLabel);

            // Both the caption and the action come from the view model, so the same button can
            // change its wording and behaviour without the view being rebuilt.
            var primaryButton = new Button();
            primaryButton.SetBinding(Button.TextProperty, nameof(BuyTicketsConfirmationViewModel.PermissionsPrimaryButtonText));
            primaryButton.SetBinding(Button.CommandProperty, nameof(BuyTicketsConfirmationViewModel.CheckPermissionsCommand));

            // The close icon is added first, so it sits at the top of the panel above the title.
            permissionsPanel.Children.Add(closeIcon);
            permissionsPanel.Children.Add(titleLabel);
            permissionsPanel.Children.Add(bodyLabel);
            permissionsPanel.Children.Add(checkmarkList);
            permissionsPanel.Children.Add(primaryButton);
            return permissionsPanel;
        }
    }
}
