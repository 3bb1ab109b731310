/*
 * Shows a concessions ticket with a fulfillment picture, label and QR code, chosen by whether the
 * bound ticket has an order number. Each binding context change sets the picture and label at
 * once, then posts an asynchronous QR load to the main thread. That load fetches the bytes through
 * the view model if they are missing and puts the image in one of two image views.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.DataTemplates {
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class ConcessionsBarcodeScanItemTemplate : Views.TalvabexContentView<ConcessionTicketViewModel> {
        /// <summary>
        /// Serializes QR source assignment when several posted loads finish close together.
        /// </summary>
        private readonly object _qrCodeImageLock = new object ();

        public ConcessionsBarcodeScanItemTemplate () {
            InitializeComponent ();
            fullfilmentImage.ResizeKeepingAspectRatio (App.Current.ScreenWidth, (16d / 9d));
        }

        protected override void OnBindingContextChanged () {
            base.OnBindingContextChanged ();

            if (ViewModel != null) {
                if (ViewModel.HasOrderNumber) {
                    fullfilmentImage.Source = App.Current.NamedResources.guestPickUp;
                    instructionsLabel.Text = "Guest Pick Up";
                } else {
                    fullfilmentImage.Source = App.Current.NamedResources.deliveryToSeat;
                    // Only the seat-delivery layout gets an explicit 204 by 204 QR size.
                    CustomerQrCodeImageView.WidthRequest = 204;
                    CustomerQrCodeImageView.HeightRequest = 204;
                    instructionsLabel.Text = "Delivery To Seat";
                }
                // Not awaited, so this method returns before the QR bytes arrive.
                MainThread.BeginInvokeOnMainThread (async () => {
                    await SetQrCodeImage ();
                });
            }
        }

        private async Task SetQrCodeImage () {
            // If ViewModel is null here, the load is skipped and no image is set.
            if (ViewModel != null && ViewModel.QrCodeImageBytes == null) {
                await ViewModel.GetQRCodeBytes ();
            }

            // ViewModel is read again after the await, so a context changed during the load
            // supplies the bytes used here.
            if (ViewModel?.QrCodeImageBytes != null) {
                lock (_qrCodeImageLock) {
                    
                    if (ViewModel.HasOrderNumber) {
                        // The factory builds a fresh stream on each call, so the image can be
                        // reloaded from the same bytes; the return leaves the other view
                        // untouched.
                        customerQrCodeImageViewHasOrder.Source = ImageSource.FromStream (() => { return new MemoryStream (ViewModel.QrCodeImageBytes); });
                        return;
                    }

                    CustomerQrCodeImageView.Source = ImageSource.FromStream (() => { return new MemoryStream (ViewModel.QrCodeImageBytes); });
                }
            }
        }
    }
}
