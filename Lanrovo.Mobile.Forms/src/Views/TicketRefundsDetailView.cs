/*
 * Fills in the refund detail card. The constructor blanks the title, date and theater labels, then
 * adds three rows to detailsLayout built from the view's age rating, format and screen-type
 * properties. PopulateDetailSection gets each row's text from GetTextByPosition, and only the
 * first row gets an age-rating image. The text is assigned, not bound, so each row shows the
 * property values present when PopulateDetailSection runs. CreateCouponTemplate separately
 * supplies a template whose labels bind to a Coupon item.
 */
using Lanrovo.Mobile.Common.Services.Images;
using Lanrovo.Mobile.Forms.Components;
using Lanrovo.Mobile.Forms.Constants;
using Lanrovo.Mobile.Forms.Converters;
using Lanrovo.Mobile.Forms.Helpers;
using Lanrovo.Mobile.Common.Models.Navigation;
using Lanrovo.Mobile.Common.Services.Navigation;
using Lanrovo.Mobile.Forms.Services.Platform;
using Lanrovo.Mobile.Forms.Services.Reservation;
using Lanrovo.Mobile.Forms.ViewModels.BuyTickets;
using Lanrovo.Mobile.Forms.Views.BuyTickets.Popups;
using Lanrovo.Mobile.Forms.Views.Login;
using Lanrovo.Web.Umbraco.Mobile.ApiClients.Constants;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Lanrovo.Web.Umbraco.Mobile.ApiModels.API;
using FFImageLoading.Svg.Forms;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TicketRefundsDetailView : TalvabexContentView
    {
        public TicketRefundsDetailView()
        {
            InitializeComponent();
            lblMoviewTitle.Text = string.Empty;
            lblDate.Text = string.Empty;
            lblTheaterName.Text = string.Empty;
            this.PopulateDetailSection();
        }

        private void PopulateDetailSection()
        {
            // The loop index picks the row: 0 is the age rating, 1 the format and 2 the screen
            // type, and it is passed straight to GetTextByPosition.
            for (var i = 0; i < 3; i++)
            {
                // Column 0 is Auto and stays empty in rows 1 and 2, so it collapses to zero width
                // and their labels start at the left edge, while in row 0 the label sits right of
                // the image. The star column 2 holds nothing and only absorbs leftover width.
                var columns = new ColumnDefinitionCollection
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width =  GridLength.Auto },
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
                };

                Grid row = new Grid
                {
                    ColumnDefinitions = columns,
                    Padding = new Thickness(0, 6),
                };

                if (i == 0)
                {
                    // The image source is derived from the same age classification string that row
                    // 0 shows as text, and downsampling to 30 by 30 limits the decoded image size.
                    var imgView = new SvgCachedImage()
                    {
                        Source = Lanrovo.Mobile.Common.ViewModels.Account.MovieTicketsViewModel.GetAgeRatingImage(this.AgeClasification),
                        LoadingPlaceholder = "Ic_loader_rotate_100.svg",
                        DownsampleHeight = 30,
                        DownsampleWidth = 30,
                        VerticalOptions = LayoutOptions.Start,
                        Margin = new Thickness(0, 3, 10, 0),
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                    };

                    row.Children.Add(imgView, 0, 0);
                }

                var label = new Label
                {
                    Style = (i == 0) ? (Style)Application.Current.Resources["LabelRegular13"] : (Style)Application.Current.Resources["LabelBold13"],
                    Text = this.GetTextByPosition(i),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                };

                row.Children.Add(label, 1, 0);
                // Rows are appended in loop order, so the layout shows rating, format and screen
                // type from top to bottom.
                this.detailsLayout.Add(row);
            }
        }

        private string GetTextByPosition(int index)
        {
            switch (index)
            {
                case 0:
                    return this.AgeClasification;
                case 1:
                    // For example, a MovieFormatType of "Standard" with Format3D true gives
                    // "Standard 3D", and with Format3D false it stays "Standard".
                    if (this.Format3D)
                    {
                        return this.MovieFormatType + " 3D";
                    }

                    return this.MovieFormatType;
                case 2:
                    return this.ScreenType;
                // Any index outside 0 to 2 gives an empty label.
                default:
                    return string.Empty;
            }
        }

        private static DataTemplate CreateCouponTemplate()
        {
            // The factory runs once per item, so each Coupon gets its own four labels, whose
            // bindings resolve against that item's binding context.
            return new DataTemplate(() =>
            {
                var titleLabel = new Label();
                titleLabel.SetBinding(Label.TextProperty, nameof(Coupon.Title));

                var promoCodeLabel = new Label();
                promoCodeLabel.SetBinding(Label.TextProperty, nameof(Coupon.PromoCode));

                // This binds the same PromoCode as the label above, so the code appears twice in
                // the stack.
                var promoCodeCopyLabel = new Label();
                promoCodeCopyLabel.SetBinding(Label.TextProperty, nameof(Coupon.PromoCode));

                var amountLabel = new Label();
                amountLabel.SetBinding(Label.TextProperty, nameof(Coupon.Amount));

                return new StackLayout
                {
                    Children =
                    {
                        titleLabel,
                        promoCodeLabel,
                        promoCodeCopyLabel,
                        amountLabel,
                    },
                };
            });
        }
    }
}
