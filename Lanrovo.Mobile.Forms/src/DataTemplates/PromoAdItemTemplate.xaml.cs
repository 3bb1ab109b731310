/*
 * A promo list cell that sizes its image and call-to-action button from the screen width and shows
 * the bound PromosViewModel's current promo image. Tapping the button opens that promo's button
 * URL, which the binding-context handler stores in _url.
 */
using System;

using Lanrovo.Mobile.Forms.ViewModels;

using Xamarin.Forms;
using Xamarin.Essentials;

namespace Lanrovo.Mobile.Forms.DataTemplates
{
    public partial class PromoAdItemTemplate : ViewCell
    {
        /// <summary>
        /// The first cell computes these widths and every later cell reuses them.
        /// </summary>
        private static double? ctaButtonWidth, imageWidth;
        private static bool deminsionsSet = false;

        private string _url;

        public PromoAdItemTemplate()
        {
            InitializeComponent();
            this.View.BindingContextChanged += Handle_BindingContextChanged;

            // Use poster placeholder image
            MovieImage.LoadingPlaceholder = App.Current.NamedResources.posterPlaceholder;
            MovieImage.ErrorPlaceholder = App.Current.NamedResources.posterPlaceholder;

            GetDeminsions();
        }
        // Handles updating the view's binding context
        void Handle_BindingContextChanged(object sender, EventArgs e)
        {
            if (this.View.BindingContext == null)
            {
                return;
            }

            if (this.View.BindingContext is PromosViewModel vm)
            {
                _url = vm.CurrentPromo.ButtonUrl;

                // Reset to the placeholder first so a reused cell does not keep the previous
                // promo's image when the new promo has no image URL.
                MovieImage.Source = MovieImage.LoadingPlaceholder;

                // Load images if avail
                if (!string.IsNullOrWhiteSpace(vm.CurrentPromo.ImageUrl))
                {
                    MovieImage.Source = vm.CurrentPromo.ImageUrl;
                }
            }
        }

        private void GetDeminsions()
        {
            if (deminsionsSet == false)
            {
                // For example, a screen width of 400 gives a 280 button and a 336 image.
                ctaButtonWidth = App.Current.ScreenWidth * 0.7;
                imageWidth = App.Current.ScreenWidth * 0.84;
                deminsionsSet = true;
            }

            ctaButton.WidthRequest = (double)ctaButtonWidth;
            MovieImage.WidthRequest = (double)imageWidth;
        }

        protected void ctaButtonTapped(object sender, EventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(_url))
            {
                // new Uri throws on a relative or malformed URL, and the returned task is not
                // awaited.
                Launcher.OpenAsync(new Uri(_url));
            }
        }

    }
}
