/*
 * Shows one home-page promo image and opens the promo when it is tapped. The constructor sets
 * loading and error placeholders and sizes the image from a width shared by all instances. When a
 * PromosViewModel becomes the binding context, the item keeps it, stores the button URL, and shows
 * the promo image or the loading placeholder. A tap records a tracking event before running the
 * view model's launch command.
 */
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.ViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.DataTemplates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomePagePromoAdItemTemplate
    {
        string _url;
        /// <summary>
        /// Shared by every instance and computed only on the first construction, so a later change
        /// in screen width is not picked up.
        /// </summary>
        static double? imageRequestedWidth;
        /// <summary>
        /// Width left uncovered so the next item can peek in: a 400-wide screen gives a 350-wide
        /// image.
        /// </summary>
        const double peekValue = 50;
        static bool imagePeekSet;
        PromosViewModel ViewModel;

        public HomePagePromoAdItemTemplate()
        {
            InitializeComponent();

            MovieImage.LoadingPlaceholder = (ImageSource)App.Current.NamedResources.movieStillPlaceholder;
            MovieImage.ErrorPlaceholder = (ImageSource)App.Current.NamedResources.movieStillPlaceholder;

            ResizeImageToIncludePeak();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (BindingContext is PromosViewModel viewModel)
            {
                ViewModel = viewModel;

                _url = ViewModel.CurrentPromo.ButtonUrl;

                // Are we loading?
                if (!string.IsNullOrWhiteSpace(ViewModel.CurrentPromo.ImageUrl))
                {
                    // The string cast makes a URI source for an absolute web URL and a file source
                    // otherwise.
                    MovieImage.Source = (ImageSource)ViewModel.CurrentPromo.ImageUrl;
                }
                else
                {
                    // The image url isn't set yet because we're still data binding. Set a placeholder...
                    MovieImage.Source = MovieImage.LoadingPlaceholder;
                }
            }
        }

        void OnPromoTapped(object sender, EventArgs e)
        {
            HomeViewModel.TrackHomePageEvent("homepage_scroller", ViewModel.EventIndexNumber);
            ViewModel?.LaunchPromoCommand.Execute(ViewModel?.CurrentPromo);
        }

        void ResizeImageToIncludePeak()
        {
            if (!imagePeekSet)
            {
                // We only need to run this once..
                imageRequestedWidth = App.Current.ScreenWidth - peekValue;
                imagePeekSet = true;
            }

            if (imageRequestedWidth.HasValue)
            {
                // Passes the width together with a 16:9 aspect ratio, about 1.78.
                MovieImage.ResizeKeepingAspectRatio((double)imageRequestedWidth, (double)16F / 9F);
            }
        }
    }
}
