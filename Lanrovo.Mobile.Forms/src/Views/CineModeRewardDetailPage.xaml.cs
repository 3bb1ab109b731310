/*
 * Shows a reward's QR code on a page that requests maximum screen brightness. Once the view model
 * is set, the page subscribes to its property changes and draws the current QR bytes. Stop
 * unsubscribes the handler.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Mobile.Forms.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.IO;
using System.ComponentModel;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CineModeRewardDetailPage : TalvabexContentPage<CineModeRewardDetailViewModel>
    {
        private readonly object _qrCodeImageLock = new object();

        public CineModeRewardDetailPage(IDeviceBrightnessService deviceBrightnessService) : base(deviceBrightnessService)
        {
            InitializeComponent();
            
            SetScreenMaxBrightness = true;
        }

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();

            ViewModel.PropertyChanged += OnViewModelPropertyChanged;

            // The first draw covers bytes already loaded before subscribing; later updates arrive
            // through the handler.
            SetQrCodeImage();
        }

        public override void Stop()
        {
            base.Stop();

            ViewModel.PropertyChanged -= OnViewModelPropertyChanged;
        }

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(ViewModel.QrCodeImageBytes):
                    SetQrCodeImage();
                    break;
            }
        }

        private void SetQrCodeImage()
        {
            // Null bytes leave any image already shown in place.
            if (ViewModel.QrCodeImageBytes != null)
            {
                lock (_qrCodeImageLock)
                {
                    // The factory reads ViewModel.QrCodeImageBytes when it runs, not the array
                    // checked above.
                    RewardQrCodeImageView.Source = ImageSource.FromStream(() => new MemoryStream(ViewModel.QrCodeImageBytes));
                }
            }
        }
    }
}
