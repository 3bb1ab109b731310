/*
 * Drives two image buttons as a yes/no radio pair for the view model's IsEmailSubscriber flag.
 * Clicks write the flag, and the view model's PropertyChanged notification redraws both images.
 * The handler is attached when the view model is set and detached in Stop.
 */
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Lanrovo.Mobile.Forms.ViewModels;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class EmailSubscriptionsPage : TalvabexContentPage<EmailSubscriptionsViewModel>
    {
        public EmailSubscriptionsPage()
        {
            InitializeComponent();
        }

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();

            ViewModel.PropertyChanged += OnViewModelPropertyChanged;
            // Draws the starting state, since the handler only reacts to later changes.
            SetRadioButtons(ViewModel.IsEmailSubscriber);
        }

        public override void Stop()
        {
            // Stop may run before any view model was set.
            if (ViewModel != null)
            {
                ViewModel.PropertyChanged -= OnViewModelPropertyChanged;
            }

            base.Stop();
        }

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Other property changes are ignored, and this name must match the property exactly.
            if (e.PropertyName == "IsEmailSubscriber")
            {
                SetRadioButtons(ViewModel.IsEmailSubscriber);
            }
        }

        private void SetRadioButtons(bool isEmailSubscriber)
        {
            if (isEmailSubscriber)
            {
                // Images are set by resource key, so they follow later changes to that resource.
                YesRadioButton.SetDynamicResource(ImageButton.SourceProperty, "radioOnImage");
                NoRadioButton.SetDynamicResource(ImageButton.SourceProperty, "radioOffImage");
            }
            else
            {
                YesRadioButton.SetDynamicResource(ImageButton.SourceProperty, "radioOffImage");
                NoRadioButton.SetDynamicResource(ImageButton.SourceProperty, "radioOnImage");
            }
        }

        void YesRadioButton_Clicked(object sender, System.EventArgs e)
        {
            // Images are not set here; redrawing waits on the view model's PropertyChanged.
            ViewModel.IsEmailSubscriber = true;
        }

        void NoRadioButton_Clicked(object sender, System.EventArgs e)
        {
            ViewModel.IsEmailSubscriber = false;
        }
    }
}
