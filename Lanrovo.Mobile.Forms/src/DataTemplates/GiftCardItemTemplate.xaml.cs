/*
 * Shows one gift card: the card image is sized to the screen width at a 16:9 ratio, and whenever a
 * view model is bound, its QR code bytes are loaded (initializing the model first if they are
 * missing) and shown in the QR image view on the main thread.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Mobile.Forms.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.DataTemplates
{
    public partial class GiftCardItemTemplate : TalvabexContentView<GiftCardDetailViewModel>
    {
        public GiftCardItemTemplate ()
        {
            InitializeComponent ();
            this.giftCardImage.ResizeKeepingAspectRatio(App.Current.ScreenWidth, 16d / 9d);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (this.ViewModel != null)
            {
                // Setting the image Source touches a view, so the load is queued on the main
                // thread.
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    //Get Qr code image source
                    await SetQrCodeImage();
                });
            }
        }

        #region Private Methods
        private async Task SetQrCodeImage()
        {
            // A model whose bytes are already loaded skips Initialize when bound again.
            if (this.ViewModel != null && this.ViewModel.QrCodeImageBytes == null)
            {
                await this.ViewModel.Initialize();
            }
            // Checked again because Initialize may still leave the bytes null.
            if (this.ViewModel?.QrCodeImageBytes != null)
            {
                lock (_qrCodeImageLock)
                {
                    // The factory builds a new stream each time it is called and reads ViewModel
                    // only then, not when Source is set.
                    this.giftCardQrCodeImageView.Source = ImageSource.FromStream(() => new MemoryStream(this.ViewModel?.QrCodeImageBytes));
                }
            }
        }
        #endregion

        #region private field
        private readonly object _qrCodeImageLock = new object();
        #endregion
    }
}
