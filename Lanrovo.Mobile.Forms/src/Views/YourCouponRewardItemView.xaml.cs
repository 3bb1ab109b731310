/*
 * Shows one coupon reward item with its image cropped to a circle and, outside the dark theme,
 * given a two-pixel border in the history image border colour. A tap resolves the account
 * dashboard view model from the item's own scope and asks it to show that item's coupon card.
 */
using System;
using FFImageLoading.Transformations;
using MagicGradients;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.CustomElements;
using Lanrovo.Mobile.Forms.ViewModels;
using Autofac;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class YourCouponRewardItemView : ContentView
    {

        const string INVOKED_FROM = "Account Dashboard";

        public YourCouponRewardItemView()
        {
            InitializeComponent();

            // The circle transformation is added when a binding context arrives, not in the
            // constructor.
            BindingContextChanged += View_BindingContextChanged;

        }

        private void View_BindingContextChanged(object sender, EventArgs e)
        {
            var transformations = new CircleTransformation();

            if (App.Current.SelectedTheme != AppTheme.Dark)
            {
                transformations.BorderSize = 2;
                transformations.BorderHexColor = App.Current.NamedResources.historyImageBorderColor.GetHexValue();    
            }

            itemImage.Transformations.Add(transformations);

        }


        private void CouponTapped(object sender, EventArgs e)
        {

            LoyaltyCustomerRewardMiniViewModel viewModel = BindingContext as LoyaltyCustomerRewardMiniViewModel;

            // A binding context of another type or a null scope makes the tap do nothing.
            viewModel?.Scope?.Resolve<AccountDashboardViewModel>()?
                        .ShowCouponCardCommand.Execute(viewModel);
        }
    }
}
