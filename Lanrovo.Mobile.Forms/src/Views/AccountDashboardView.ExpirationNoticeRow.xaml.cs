/*
 * Builds an expiration-notice row for the account dashboard: a horizontal stack holding an icon
 * and a themed message label. The label's text binds to Message on whatever binding context the
 * row inherits, while its style follows IsMCPTier on the binding context of dashboardAccount.
 */
using Lanrovo.Mobile.Forms;
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class AccountDashboardView : TalvabexContentView
    {      
        /// <summary>
        /// Each call builds a new, unattached layout, which the caller must place in the view tree.
        /// </summary>
        StackLayout SetUpStylingBindings()
        {
            StackLayout errorMsgContainer = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(0, 10, 0, 0)
            };

            var image = new Image()
            {
                Margin = new Thickness(0,0,10,0)
            };

            image.SetDynamicResource(Image.SourceProperty, "expiredIcon");
            errorMsgContainer.Children.Add(image);

            var expirationMessageLabel = new Lanrovo.Mobile.Forms.CustomElements.DynamicThemeLabel()
            {
                HorizontalOptions = LayoutOptions.StartAndExpand
            };

            // The source is dashboardAccount, so the path reaches through that element's
            // BindingContext; a true IsMCPTier switches the label to SelectedLabelStyle.
            expirationMessageLabel.SetBinding(Lanrovo.Mobile.Forms.CustomElements.DynamicThemeLabel.IsSelectedProperty, new Binding()
            {
                Path = "BindingContext.IsMCPTier",
                Source = this.dashboardAccount
            });
            expirationMessageLabel.NormalLabelStyle = Lanrovo.Mobile.Forms.CustomElements.ThemeLabelStyle.BulletTextGray;
            expirationMessageLabel.SelectedLabelStyle = CustomElements.ThemeLabelStyle.BulletTextGrayPlatinum;

            // With no Source set, this binding resolves against the row's inherited
            // BindingContext.
            expirationMessageLabel.SetBinding(Label.TextProperty,
                new Binding()
                {
                    Path = "Message"
                });

            // The converter parses the invariant string into TextAlignment.Center.
            expirationMessageLabel.VerticalTextAlignment = (TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString("Center");

            errorMsgContainer.Children.Add(expirationMessageLabel);

            return errorMsgContainer;
        }
    }
}
