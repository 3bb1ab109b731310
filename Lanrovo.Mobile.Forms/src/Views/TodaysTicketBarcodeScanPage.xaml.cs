/*
 * Displays today's ticket QR code from image bytes held by the view model, and sets the base
 * page's maximum-brightness flag. The image is loaded once the view model is set and is reloaded
 * whenever the view model reports a change to its bytes property. The change subscription made in
 * OnViewModelSet is removed in Stop. In the dark theme, a border is also applied to the circle
 * image.
 */
using System.ComponentModel;
using System.IO;
using FFImageLoading.Transformations;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class TodaysTicketBarcodeScanPage
    {
        #region Constructor

        public TodaysTicketBarcodeScanPage(IDeviceBrightnessService deviceBrightnessService)
              : base(deviceBrightnessService)
        {
            InitializeComponent();

            SetScreenMaxBrightness = true;
        }

        #endregion

        #region Method Overrides

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // The border is added only for the dark theme; other themes keep the image as the XAML
            // defines it.
            if (App.Current.SelectedTheme == AppTheme.Dark)
            {
                ApplyBorderToCircleImage();
            }
        }

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();

            // Listen for ViewModel changes
            ViewModel.PropertyChanged += OnViewModelPropertyChanged;

            SetQrCodeImage();
        }

        #endregion

        #region Base Class Overrides

        public override void Stop()
        {
            base.Stop();

            // Unregister from ViewModel events.
            ViewModel.PropertyChanged -= OnViewModelPropertyChanged;
        }

        #endregion

        #region Event Handlers

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Listen for QR Code Image bytes to be set in the ViewModel
                case nameof(TodaysTicketBarcodeScanViewModel.QrCodeImageBytes):

                    SetQrCodeImage();
                    
                    break;
            }
        }

        #endregion

        #region Helper Methods

        private readonly object _qrCodeImageLock = new object();

        private void SetQrCodeImage()
        {
            // Null bytes leave any earlier image in place rather than clearing it.
            if (ViewModel.QrCodeImageBytes != null)
            {
                lock (_qrCodeImageLock)
                {
                    // The factory reads QrCodeImageBytes each time the stream is opened, so it
                    // loads the bytes current at that moment, not necessarily those checked above;
                    // the lock covers only this assignment.
                    qrCodeImage.Source = ImageSource.FromStream(() =>
                    {
                        return new MemoryStream(ViewModel.QrCodeImageBytes);
                    });
                }
            }
        }

        private void ApplyBorderToCircleImage()
        {
            // The 'as' cast gives null when the resource is not an OnPlatform<double>, and then no
            // border or colour is set.
            var borderSize = App.Current.Resources["CircleImageBorderSize"] as OnPlatform<double>;

            if (borderSize != null)
            {
                // The explicit cast takes the value for the running platform.
                ImageCircleTransformation.BorderSize = (double)borderSize;
                ImageCircleTransformation.BorderHexColor = App.Current.NamedResources.historyImageBorderColor.GetHexValue();
            }
        }

        #endregion
    }
}
