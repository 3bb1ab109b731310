/*
 * Builds the item template for one showtime of the ticket refunds detail view in code: a title
 * followed by two bound lists, one of tickets and one of original concession items. Each binding
 * resolves against the item the template is applied to.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TicketRefundsDetailView : TalvabexContentView
    {
        public TicketRefundsDetailView()
        {
            // Loads the compiled XAML part of this partial class.
            InitializeComponent();
        }

        private DataTemplate CreateShowtimeTemplate()
        {
            // The factory lambda runs once per item, so each showtime gets its own layout and
            // freshly built ticket and concession templates.
            return new DataTemplate(() =>
            {
                // Spacing is zero, so the gaps come only from child margins: 20 above the title,
                // 10 above the tickets and 20 above the concessions.
                var showtimeLayout = new StackLayout
                {
                    Spacing = 0
                };

                var titleLabel = new Label
                {
                    Margin = new Thickness(0, 20, 0, 0),
                    FontSize = 16,
                    HorizontalOptions = LayoutOptions.Start,
                    LineBreakMode = LineBreakMode.TailTruncation,
                    MaxLines = 2,
                    VerticalOptions = LayoutOptions.Start
                };
                // A dynamic resource lets the style follow the resource if that key is replaced at
                // runtime.
                titleLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_BodyTextBoldStyle");
                titleLabel.SetBinding(Label.TextProperty, new Binding("Showtime.Title"));
                showtimeLayout.Children.Add(titleLabel);

                var ticketsLayout = new StackLayout
                {
                    Margin = new Thickness(0, 10, 0, 0),
                    Orientation = StackOrientation.Vertical,
                    Spacing = 20
                };
                // BindableLayout adds one child per Tickets element, each built from
                // CreateTicketTemplate.
                ticketsLayout.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("Tickets"));
                BindableLayout.SetItemTemplate(ticketsLayout, CreateTicketTemplate());
                showtimeLayout.Children.Add(ticketsLayout);

                var concessionItemsLayout = new StackLayout
                {
                    Margin = new Thickness(0, 20, 0, 0),
                    Orientation = StackOrientation.Vertical,
                    Spacing = 10
                };
                concessionItemsLayout.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("OriginalConcessionItems"));
                BindableLayout.SetItemTemplate(concessionItemsLayout, CreateConcessionItemTemplate());
                showtimeLayout.Children.Add(concessionItemsLayout);

                return showtimeLayout;
            });
        }
    }
}
