/*
 * Code-behind for a plan-change page: tapping a plan's view hands that view's bound plan to the
 * page's view model as the selected plan.
 */
using System;
using Lanrovo.Mobile.Common;
using Lanrovo.Mobile.Forms.ViewModels;
using Shiny;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SubscriptionChangePlanPage : TalvabexContentPage<SubscriptionChangePlanViewModel>
    {
        public SubscriptionChangePlanPage()
        {
            InitializeComponent();
        }

        private void OnPlanTapped(object sender, EventArgs e)
        {
            // The plan comes from the tapped view's binding context. planVM is null when that
            // context is not a SubscriptionPlanViewModel, and the null is passed on unchanged.
            var planVM = (sender as View).BindingContext as SubscriptionPlanViewModel;

            ViewModel.SetSelectedPlan(planVM);
        }
    }
}
