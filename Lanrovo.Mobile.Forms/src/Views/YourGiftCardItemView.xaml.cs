/*
 * Displays one gift card with a circular image and, when tapped, passes its bound GiftCard to the
 * account dashboard view model's carousel command; the image transformation is set up whenever the
 * binding context changes.
 */
using System;

using Autofac;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using FFImageLoading.Transformations;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class YourGiftCardItemView : ContentView
    {
        public YourGiftCardItemView ()
        {
            InitializeComponent();
            BindingContextChanged += YourGiftCardItemView_BindingContextChanged;
        }

        void YourGiftCardItemView_BindingContextChanged(object sender, EventArgs e)
        {
            var circleTransformation = new CircleTransformation();
            // The dark theme gets a plain circle; other themes add a 2-unit border in the history
            // image border colour.
            if (App.Current.SelectedTheme != AppTheme.Dark)
            {
                circleTransformation.BorderSize = 2;
                circleTransformation.BorderHexColor = App.Current.NamedResources.historyImageBorderColor.GetHexValue();
            }

            itemImage.Transformations.Add(circleTransformation);
        }

        void GiftCardTapped(object sender, EventArgs e)
        {
            // The cast throws if the binding context is some other type.
            var giftCard = (GiftCard)BindingContext;
            var viewModel = App.Current.Container.Resolve<AccountDashboardViewModel>();
            viewModel?.ShowGiftCardsInCarouselViewCommand.Execute(giftCard);
        }
    }
}
