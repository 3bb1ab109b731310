/*
 * Shows one movie search result. Each binding-context change resets the poster's placeholders and
 * source from the bound movie. A tap hands that movie to the view model's navigation command.
 */
using System;
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Views {
    public partial class OmniSearchMovieItemView : TalvabexContentView<OmniSearchMovieItemViewModel> {
        public OmniSearchMovieItemView() {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged() {
            base.OnBindingContextChanged();

            // The same placeholder string serves as the error image, the loading image and the
            // fallback source.
            var posterPlaceholder = (string)App.Current.NamedResources.posterPlaceholder;
            MoviePoster.ErrorPlaceholder = posterPlaceholder;
            MoviePoster.LoadingPlaceholder = posterPlaceholder;

            // A missing or empty poster URL sets the placeholder as Source, so a recycled row never
            // keeps the previous movie's poster.
            if (!string.IsNullOrEmpty(ViewModel.Movie.HiResMoviePosterUrl)) {
                MoviePoster.Source = ViewModel.Movie.HiResMoviePosterUrl;
            } else {
                MoviePoster.Source = posterPlaceholder;
            }
        }

        protected void OnMovieTapped(Object sender, EventArgs args) {
            // The bound movie is passed as the command parameter rather than read by the command
            // itself.
            ViewModel.NavigateToMovieDetailsCommand.Execute(ViewModel.Movie);
        }
    }
}
