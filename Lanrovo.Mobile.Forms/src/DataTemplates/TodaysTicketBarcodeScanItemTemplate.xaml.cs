/*
 * Shows a movie ticket's QR code. Binding a view model queues a main-thread load that fetches the
 * QR bytes only if they are missing, then sets the image source from them.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Lanrovo.Mobile.Forms.Extensions;

namespace Lanrovo.Mobile.Forms.DataTemplates
{
    public partial class TodaysTicketBarcodeScanItemTemplate : Views.TalvabexContentView<MovieTicketViewModel>
    {
        private readonly object _qrCodeImageLock = new object();

        public TodaysTicketBarcodeScanItemTemplate()
        {
            InitializeComponent();
            MovieImage.ResizeKeepingAspectRatio(App.Current.ScreenWidth, 16d / 9d);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            
            if(ViewModel is not null)
            {
                // The load is posted to the main thread because it ends by setting a UI image
                // source.
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    await SetQrCodeImage();
                });
            }
        }

        private async Task SetQrCodeImage()
        {
            // Bytes already on the view model are reused, so rebinding the same ticket skips the
            // fetch.
            if (ViewModel is not null && ViewModel.QrCodeImageBytes is null)
                await ViewModel.GetQRCodeBytes();
            if (ViewModel?.QrCodeImageBytes is not null)
            {
                lock (_qrCodeImageLock)
                {
                    // The factory opens a new stream over the view model's current bytes each time
                    // the image reads it.
                    qrCodeImage.Source = ImageSource.FromStream(() => new MemoryStream(ViewModel?.QrCodeImageBytes));
                }
            }
        }
    }
}
