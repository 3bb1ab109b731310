/*
 * Builds, in code, the layout for one showtime on the ticket confirmation view. It stacks a bold
 * title bound to Showtime.Title, a bindable list of tickets and a bindable list of concession
 * items, and each list draws its rows with a nested template object. The showtime template copies
 * its root reference into each nested template, so root should be set before LoadDataTemplate
 * runs.
 */
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class TicketConfirmationPurchaseView : TalvabexContentView
    {
        private StackLayout MovieRepeater;

        private StackLayout SubscriptionSavingsItemsRepeater;

        private sealed partial class ShowtimeTemplate
        {
            internal TicketConfirmationPurchaseView root;

            /// <summary>
            /// Each call builds a new view tree. Its bindings resolve against whatever binding
            /// context the returned layout receives.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var showtimeLayout = new StackLayout
                {
                    Spacing = 0
                };

                // With MaxLines 2 and tail truncation, a title longer than two lines ends in an
                // ellipsis.
                var titleLabel = new Label
                {
                    Margin = new Thickness(0, 20, 0, 0),
                    FontSize = 16,
                    HorizontalOptions = LayoutOptions.Start,
                    LineBreakMode = LineBreakMode.TailTruncation,
                    MaxLines = 2
                };
                titleLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_BodyTextBoldStyle");
                titleLabel.SetBinding(Label.TextProperty, "Showtime.Title");
                titleLabel.VerticalOptions = LayoutOptions.Start;
                showtimeLayout.Children.Add(titleLabel);

                var ticketsLayout = new StackLayout
                {
                    Margin = new Thickness(0, 10, 0, 0)
                };
                // One child is generated per item in Tickets, using the item template set below.
                ticketsLayout.SetBinding(BindableLayout.ItemsSourceProperty, "Tickets");
                ticketsLayout.Orientation = StackOrientation.Vertical;
                ticketsLayout.Spacing = 20;
                var ticketTemplate = new TicketTemplate
                {
                    root = root
                };
                // The method group makes LoadDataTemplate run once per ticket, so no views are
                // shared between rows.
                BindableLayout.SetItemTemplate(ticketsLayout, new DataTemplate(ticketTemplate.LoadDataTemplate));
                showtimeLayout.Children.Add(ticketsLayout);

                var concessionItemsLayout = new StackLayout
                {
                    Margin = new Thickness(0, 20, 0, 0)
                };
                // Rows are taken from OriginalConcessionItems.
                concessionItemsLayout.SetBinding(BindableLayout.ItemsSourceProperty, "OriginalConcessionItems");
                concessionItemsLayout.Orientation = StackOrientation.Vertical;
                concessionItemsLayout.Spacing = 10;
                var concessionItemTemplate = new ConcessionItemTemplate
                {
                    root = root
                };
                BindableLayout.SetItemTemplate(concessionItemsLayout, new DataTemplate(concessionItemTemplate.LoadDataTemplate));
                showtimeLayout.Children.Add(concessionItemsLayout);

                return showtimeLayout;
            }

            internal sealed partial class TicketTemplate
            {
                /// <summary>
                /// This is assigned from the enclosing template's root just before use.
                /// </summary>
                internal TicketConfirmationPurchaseView root;
            }
        }
    }
}
