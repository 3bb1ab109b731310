/*
 * Content view whose tap handler forwards "view all rewards" taps to the account dashboard view
 * model's rewards command.
 */
using System;
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class YourCouponRewardsSectionTemplate : ContentView
    {
        public YourCouponRewardsSectionTemplate()
        {
            InitializeComponent();
        }
        void ViewAllRewardsTapped(object sender, System.EventArgs e)
        {
            // If the binding context is missing or another type, the cast gives null and the tap
            // does nothing.
            var model = BindingContext as AccountDashboardViewModel;
            model?.RewardsSelectedCommand.Execute(null);
        }
    }
}
