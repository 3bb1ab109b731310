/*
 * Code-behind for a gift-card section view that forwards a tap to the dashboard view model's
 * manage command.
 */
using System;
using Xamarin.Forms;

using Lanrovo.Mobile.Forms.ViewModels;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class YourGiftCardsSectionTemplate : ContentView
    {
        public YourGiftCardsSectionTemplate()
        {
            InitializeComponent();
        }

        void ManageGiftCardsTapped(System.Object sender, System.EventArgs e)
        {
            // The tap does nothing when the binding context is not an AccountDashboardViewModel,
            // such as before one is set.
            if (BindingContext is AccountDashboardViewModel viewModel)
            {
                viewModel.ManageGiftCardsCommand.Execute(null);
            }
        }
    }
}
