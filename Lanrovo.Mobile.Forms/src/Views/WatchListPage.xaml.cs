/*
 * Keeps the embedded push-notification prompt view tied to the view model's current prompt view
 * model, from when the view model is set until Stop.
 */
namespace Lanrovo.Mobile.Forms.Views
{
    using System.ComponentModel;
    using ViewModels;

    public partial class WatchListPage : TalvabexContentPage<WatchListViewModel>
    {
        public WatchListPage()
        {
            InitializeComponent();
        }

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();

            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of this one property is forwarded; other property names are ignored.
            if (e.PropertyName == nameof(ViewModel.DismissiblePushNotificationPromptViewModel))
            {
                this.dismissiblePushNotificationPromptView.ViewModel = ViewModel.DismissiblePushNotificationPromptViewModel;
            }
        }

        public override void Stop()
        {
            base.Stop();

            // Unsubscribing stops the view model from holding this page through the handler after
            // Stop.
            ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
        }
    }
}
