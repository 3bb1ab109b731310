/*
 * Builds, in code, the layout shown for each showtime in the refund confirmation: a bold title
 * bound to the showtime's title, then a vertical list of its tickets and a vertical list of its
 * adjusted concession items. Each nested list gets its own template object, handed the same root
 * view, and the list calls that object's LoadDataTemplate once per item.
 */
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Views {
    public partial class TicketConfirmationRefundView : global::Lanrovo.Mobile.Forms.Views.TalvabexContentView {

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        StackLayout MovieRepeater;

        private sealed partial class ShowtimeTemplate {
            /// <summary>
            /// Must be set before LoadDataTemplate runs, because it is copied into both nested
            /// templates.
            /// </summary>
            internal TicketConfirmationRefundView root;

            public ShowtimeTemplate() {
            }

            /// <summary>
            /// Runs once per showtime item and returns a new layout each time, so items share no
            /// controls.
            /// </summary>
            internal object LoadDataTemplate() {
                var layout = new StackLayout {
                    Spacing = 0
                };

                var title = new Label {
                    Margin = new Thickness(0, 20, 0, 0),
                    FontSize = 16,
                    HorizontalOptions = LayoutOptions.Start,
                    LineBreakMode = LineBreakMode.TailTruncation,
                    MaxLines = 2
                };
                // The style is applied as a dynamic resource, so the label follows later changes
                // to that resource key.
                title.SetDynamicResource(VisualElement.StyleProperty, "tl_BodyTextBoldStyle");
                title.SetBinding(Label.TextProperty, "Showtime.Title");
                title.VerticalOptions = LayoutOptions.Start;
                layout.Children.Add(title);

                var tickets = new StackLayout {
                    Margin = new Thickness(0, 10, 0, 0)
                };
                tickets.SetBinding(BindableLayout.ItemsSourceProperty, "Tickets");
                tickets.Orientation = StackOrientation.Vertical;
                tickets.Spacing = 20;
                var ticketTemplate = new TicketTemplate {
                    root = root
                };
                // Wrapping the method in a DataTemplate builds one ticket layout per entry in
                // Tickets rather than one shared layout.
                BindableLayout.SetItemTemplate(tickets, new DataTemplate(ticketTemplate.LoadDataTemplate));
                layout.Children.Add(tickets);

                var concessionItems = new StackLayout {
                    Margin = new Thickness(0, 20, 0, 0)
                };
                concessionItems.SetBinding(BindableLayout.ItemsSourceProperty, "AdjustedConcessionItems");
                concessionItems.Orientation = StackOrientation.Vertical;
                concessionItems.Spacing = 20;
                var concessionItemTemplate = new ConcessionItemTemplate {
                    root = root
                };
                BindableLayout.SetItemTemplate(concessionItems, new DataTemplate(concessionItemTemplate.LoadDataTemplate));
                layout.Children.Add(concessionItems);

                return layout;
            }

            internal sealed partial class TicketTemplate {
                /// <summary>
                /// Filled in by ShowtimeTemplate with its own root.
                /// </summary>
                internal TicketConfirmationRefundView root;

                public TicketTemplate() {
                }
            }
        }
    }
}
