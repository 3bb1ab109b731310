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

            // Read on every binding change because list rows are recycled across movies.
            var posterPlaceholder = (string)App.Current.NamedResources.posterPlaceholder;
            MoviePoster.ErrorPlaceholder = posterPlaceholder;
            MoviePoster.LoadingPlaceholder = posterPlaceholder;

            // Placeholders are set before Source so a missing or empty poster URL leaves the row
            // showing the placeholder image instead of a blank circle.
            if (!string.IsNullOrEmpty(ViewModel.Movie.HiResMoviePosterUrl)) {
                MoviePoster.Source = ViewModel.Movie.HiResMoviePosterUrl;
            }
        }

        protected void OnMovieTapped(Object sender, EventArgs args) {
            // The XAML tap recognizer binds the same command without passing the movie.
            ViewModel.NavigateToMovieDetailsCommand.Execute(ViewModel.Movie);
        }
    }
}
