/*
 * Code-behind for a movie detail panel. The constructor sizes the still placeholder and the image
 * carousel from the screen width. OnViewModelSet applies layout from the view model's flags once
 * the view model reports it is initialized. The tap handlers expand or collapse the description,
 * page the carousel and open a notice popup. Expansion state lives in the view model:
 * OnExpandToggle runs its command first, then reads IsExpand to choose which grids show and how
 * many description lines appear.
 */
using System;
using Lanrovo.Mobile.Forms.Models;
using Lanrovo.Mobile.Forms.ViewModels;
using FFImageLoading.Forms;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MovieDetailInfoView : TalvabexContentView<MovieDetailInfoViewModel>
    {
        public MovieDetailInfoView()
        {
            InitializeComponent();

            double width = App.Current.ScreenWidth;
            // Height follows a 1.78 width-to-height ratio, so a screen 390 wide gives a frame
            // about 219 high.
            var height = width / 1.78;

            MovieStillPlaceHolder.HeightRequest = height;
            ImagesCarousel.HeightRequest = height;
            MovieStillPlaceHolder.Source = (ImageSource) App.Current.NamedResources.movieStillPlaceholder;
        }

        void OnExpandToggle(object sender, System.EventArgs args)
        {
            try
            {
                if (this.ViewModel != null)
                {
                    // The command runs before IsExpand is read, so the branch below reflects the
                    // state after the toggle.
                    this.ViewModel.ToggledExpandedView.Execute(null);

                    if (this.ViewModel.IsExpand)
                    {
                        // When expanded, FlagVR picks exactly one of the VR and standard detail
                        // grids to show.
                        this.VRMovieDetailsGrid.IsVisible = this.ViewModel.FlagVR;
                        this.ExpandedMovieDetailsGrid.IsVisible = !this.ViewModel.FlagVR;
                        this.ExpandedInfoImage.Source = (ImageSource) App.Current.NamedResources.collapseImage;
                        if(Device.RuntimePlatform == Device.iOS){
                            // The description's line limit is set per platform: LineCount on iOS,
                            // MaxLines on Android.
                            this.MovieDesc.LineCount = 0;    
                        }
                        if(Device.RuntimePlatform == Device.Android){
                            MovieDesc.MinimumHeightRequest = 10;
                            MovieDesc.MaxLines = 0;
                            MovieDesc.LineBreakMode = LineBreakMode.TailTruncation;
                            // Inside this Android-only branch the condition is always true, so the
                            // mode ends as WordWrap.
                            MovieDesc.LineBreakMode = Device.Android == Device.RuntimePlatform ? LineBreakMode.WordWrap : LineBreakMode.TailTruncation;
                        }
                        
                    }
                    else
                    {
                        // Collapsing hides both detail grids, whatever FlagVR is.
                        this.ExpandedMovieDetailsGrid.IsVisible = false;
                        this.VRMovieDetailsGrid.IsVisible = false;
                        this.ExpandedInfoImage.Source = (ImageSource) App.Current.NamedResources.expandImage;
                       
                        if(Device.RuntimePlatform == Device.iOS){
                            this.MovieDesc.LineCount = 3;    
                        }
                        
                        if(Device.RuntimePlatform == Device.Android){
                            this.MovieDesc.LineBreakMode = LineBreakMode.WordWrap;
                            // The later assignment wins, so the collapsed Android description ends
                            // with tail truncation at three lines.
                            this.MovieDesc.LineBreakMode = LineBreakMode.TailTruncation;
                            MovieDesc.MinimumHeightRequest = 10;
                            MovieDesc.MaxLines = 3;
                        }
                    }
                }
            }
            catch
            {
                // Any exception thrown while toggling is caught here and reported as an alert
                // instead of propagating.
                this.ViewModel?.ShowAlert("Movie Detail Error", "Cannot load the Movie Details.", "OK");
            }
        }

        void OnMovieImageTapped(object sender, System.EventArgs args)
        {
            // Each tap moves one item forward and wraps after the last one. For example, with four
            // items, position 3 goes back to 0.
            if (this.ImagesCarousel.Position < this.ViewModel.MovieImagesWithTrailersList.Count - 1)
            {
                this.ImagesCarousel.Position = this.ImagesCarousel.Position + 1;
            }
            else
            {
                this.ImagesCarousel.Position = 0;
            }
        }

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            // Nothing below runs until the view model reports it is initialized.
            if (this.ViewModel.IsInitialized)
            {
                var screenWidth = App.Current.ScreenWidth;
                this.ImagesCarousel.IsVisible = this.ViewModel.ShowImages;
                this.MovieDesc.LineSpacing = Device.Android == Device.RuntimePlatform ? 1.5f : 6f;
                this.MovieDesc.LineCount = 3;
                MovieDesc.MinimumHeightRequest = 10;
                this.VRHowDoesItWorksDesc.LineSpacing = Device.Android == Device.RuntimePlatform ? 1.5f : 6f;

                if (this.ViewModel.IsCastVisible == false)
                {
                    // Setting the first two row heights to zero collapses those rows while leaving
                    // them in the grid.
                    this.ExpandedMovieDetailsGrid.RowDefinitions[0].Height = 0;
                    this.ExpandedMovieDetailsGrid.RowDefinitions[1].Height = 0;
                }

                 if (this.ViewModel.IsVRHowItWorksVisible == false)
                 {
                     // Rows 2 and 3 of the VR grid collapse the same way when the how-it-works
                     // content is hidden.
                     this.VRMovieDetailsGrid.RowDefinitions[2].Height = 0;
                     this.VRMovieDetailsGrid.RowDefinitions[3].Height = 0;
                 }

                 this.VRSubTitle.IsVisible = this.ViewModel.FlagVR;
            }
        }
        
        private async void TapGestureRecognizer_OnTapped(object sender, EventArgs e)
        {
            // Reads BindingContext directly. If it is not a MovieDetailInfoViewModel, the tap does
            // nothing.
            var viewModel = this.BindingContext as MovieDetailInfoViewModel;
            if (viewModel != null)
            {
                var popup = new MoviePhotosensitivityNoticePopupPage{BindingContext = viewModel};
                // The popup is pushed only when no popup is open, so repeated taps cannot stack
                // duplicates.
                if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count == 0)
                {
                    await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(popup);
                }
            }
        }
    }
}
