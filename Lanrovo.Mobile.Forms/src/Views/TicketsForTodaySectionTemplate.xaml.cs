/*
 * Forwards a tap in the today's tickets section to whichever view model is bound, so one view
 * serves both the account dashboard and the signed-out expanded view.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class TicketsForTodaySectionTemplate : ContentView
    {
        public TicketsForTodaySectionTemplate()
        {
            InitializeComponent();
        }
        #region GestureEvents

        void ViewAllTicketsTapped(object sender, EventArgs e)
        {
            // A null or other binding context makes the tap do nothing, and both commands run with
            // a null parameter.
            if (this.BindingContext is AccountDashboardViewModel accountDashboardViewModel)
                accountDashboardViewModel.ShowYourTicketsCommand.Execute(null);
            else if (this.BindingContext is SignedOutUserExpandedViewModel signedOutUserExpandedViewModel)
                signedOutUserExpandedViewModel.ShowViewAllTicketsCommand.Execute(null);

        }
        #endregion
    }
}
