/*
 * Shows one loyalty coupon in a list: each binding-context change clears the QR image, sets a
 * fixed reward picture, then queues an asynchronous QR-code load on the main thread. The load
 * resolves the QR service from the view model's scope and assigns the image only if the same view
 * model is still bound.
 */
using Autofac;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.Views;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Lanrovo.Mobile.Forms.ViewModels;


namespace Lanrovo.Mobile.Forms.DataTemplates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CouponItemTemplate : TalvabexContentView<LoyaltyCustomerRewardMiniViewModel>
    {
        readonly object _qrCodeImageLock = new object();

        public CouponItemTemplate()
        {
            this.InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // Must run before the load is queued, since SetQrCodeImage generates a code only while
            // Source is null.
            this.qrCodeImageView.Source = null;

            if (this.ViewModel != null)
            {
                this.RewardImage.Source = App.Current.NamedResources.couponScanAndSave;
                this.RewardImage.ResizeKeepingAspectRatio(App.Current.ScreenWidth, 16d / 9d);

                MainThread.BeginInvokeOnMainThread(async () => await SetQrCodeImage());
            }
        }

        async Task SetQrCodeImage()
        {
            // Generate the code only when no image is shown; the image is cleared whenever the
            // binding context changes, so a recycled cell gets the code of its new coupon. A cleared
            // binding context skips the load.
            if (this.qrCodeImageView.Source == null && this.ViewModel != null)
            {
                // Captured so that, after the await, the result can be matched against the view
                // model then bound.
                var viewModel = this.ViewModel;
                var qrCodeService = viewModel.Scope.Resolve<IQrCodeService>();

                if (qrCodeService != null)
                {
                    var couponCode = viewModel.GenerateCouponQRCode();
                    // Asks for a 200 by 200 image of the coupon's code string.
                    var qrCodeImageBytes = await qrCodeService.GetQrCodeBytesAsync(couponCode, 200, 200);

                    // Drops the bytes when the binding context changed during the await, so a
                    // recycled cell never shows the previous coupon's code.
                    if (qrCodeImageBytes != null && ReferenceEquals(viewModel, this.ViewModel))
                    {
                        lock (this._qrCodeImageLock)
                        {
                            // The factory builds a fresh stream over the same bytes each time the
                            // image reads it.
                            this.qrCodeImageView.Source = ImageSource.FromStream(() => new System.IO.MemoryStream(qrCodeImageBytes));
                        }
                    }
                }
            }
        }
    }
}
