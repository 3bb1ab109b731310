/*
 * Routes row gestures on the notifications list to commands on the page's view model. Each handler
 * takes the row's LanrovoNotificationViewModel from the sender's BindingContext and then runs
 * DeleteNotification or ShowNotificationDetail. It does nothing when the sender or its binding
 * context has another type.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotificationsPage : TalvabexContentPage<NotificationsViewModel>
    {
        public NotificationsPage()
        {
            // Loads the compiled XAML layout; without this call the page has no controls.
            InitializeComponent();
        }
        
        public void OnDelete(object sender, EventArgs e)
        {
            // SwipeItem derives from MenuItem; its BindingContext is the row's
            // LanrovoNotificationViewModel from the item template.
            MenuItem mi = sender as MenuItem;
            
            if (mi != null)
            {
                LanrovoNotificationViewModel viewModel = mi.BindingContext as LanrovoNotificationViewModel;
                
                if (viewModel != null)
                {
                    // Delete takes the wrapped LanrovoNotification, whereas the detail command
                    // takes the row view model.
                    this.ViewModel.DeleteNotification.Execute(viewModel.LanrovoNotification);
                }
            }
        }

        private void Item_Tapped(object sender, EventArgs e)
        {
            // Taps count only when raised by the row's StackLayout; any other sender is ignored.
            StackLayout sl = sender as StackLayout;
            
            if (sl != null)
            {
                LanrovoNotificationViewModel viewModel = sl.BindingContext as LanrovoNotificationViewModel;
                
                if (viewModel != null)
                {
                    this.ViewModel.ShowNotificationDetail.Execute(viewModel);
                }
            }
        }
    }
}
