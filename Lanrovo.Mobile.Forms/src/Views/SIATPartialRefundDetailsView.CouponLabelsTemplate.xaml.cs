/*
 * Builds the partial refund details view from its compiled XAML and supplies a data template that
 * shows a coupon as stacked labels. Each label binds to a coupon property by name.
 */
using Lanrovo.Mobile.Common.Data.Services;
using Lanrovo.Mobile.Common.ViewModels.Concessions;
using Lanrovo.Mobile.Forms.Utils;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [XamlFilePath("Views/Concessions/SIATPartialRefundDetailsView.xaml")]
    public partial class SIATPartialRefundDetailsView : TalvabexContentView
    {
        public SIATPartialRefundDetailsView()
        {
            // Loads the XAML named in the class attribute; named controls exist only after this
            // call.
            InitializeComponent();
        }

        private static DataTemplate CreateCouponTemplate()
        {
            // The factory runs each time the template is applied, so every item gets new labels
            // bound to its own binding context.
            return new DataTemplate(() =>
            {
                var titleLabel = new Label();
                // nameof keeps the binding path in step if the property is renamed.
                titleLabel.SetBinding(Label.TextProperty, nameof(Coupon.Title));

                var promoCodeLabel = new Label();
                promoCodeLabel.SetBinding(Label.TextProperty, nameof(Coupon.PromoCode));

                var promoCodeCopyLabel = new Label();
                promoCodeCopyLabel.SetBinding(Label.TextProperty, nameof(Coupon.PromoCode));

                var amountLabel = new Label();
                amountLabel.SetBinding(Label.TextProperty, nameof(Coupon.Amount));

                // StackLayout stacks children vertically in the order they are added.
                var layout = new StackLayout();
                layout.Children.Add(titleLabel);
                layout.Children.Add(promoCodeLabel);
                layout.Children.Add(promoCodeCopyLabel);
                layout.Children.Add(amountLabel);
                return layout;
            });
        }
    }
}
