using System;
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Mobile.Forms.Views.DataTemplates;
using FFImageLoading.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class MovieDetailInfoView: TalvabexContentView<MovieDetailInfoViewModel>
    {
        #region Templates

        /// <summary>
        /// Creates the template for a movie image or trailer item.
        /// </summary>
        /// <returns>The movie image template.</returns>
        private DataTemplate CreateMovieImageTemplate() =>
            new DataTemplate(() =>
            {
                var layout = new AbsoluteLayout();

                var movieImage = new CachedImage
                {
                    Aspect = Aspect.AspectFill,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                // Proportional bounds of (0, 0, 1, 1) make the still fill the whole cell whatever
                // its size.
                AbsoluteLayout.SetLayoutBounds(movieImage, new Rectangle(0, 0, 1, 1));
                AbsoluteLayout.SetLayoutFlags(movieImage, AbsoluteLayoutFlags.All);
                AutomationProperties.SetIsInAccessibleTree(movieImage, true);
                // The help text is bound per item, so each still or trailer reads its own
                // description to screen readers.
                movieImage.SetBinding(AutomationProperties.HelpTextProperty, nameof(MovieImagesWithTrailersViewModel.AccessibilityText));
                // Failed and in-progress loads show the same placeholder, looked up as a dynamic
                // resource so a theme change can swap it.
                movieImage.SetDynamicResource(CachedImage.ErrorPlaceholderProperty, "movieStillPlaceholder");
                movieImage.SetDynamicResource(CachedImage.LoadingPlaceholderProperty, "movieStillPlaceholder");
                movieImage.SetBinding(CachedImage.SourceProperty, nameof(MovieImagesWithTrailersViewModel.ImageUrl));

                var movieImageTap = new TapGestureRecognizer();
                // Each tap on a still moves the carousel one item forward, wrapping to the first.
                movieImageTap.Tapped += OnMovieImageTapped;
                movieImage.GestureRecognizers.Add(movieImageTap);
                layout.Children.Add(movieImage);

                // Added after the still, so it draws on top and receives taps over its area first.
                var trailerOverlay = new Image
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.Center,
                    Source = "icon_play_overlay"
                };
                AbsoluteLayout.SetLayoutBounds(trailerOverlay, new Rectangle(0, 0, 1, 1));
                AbsoluteLayout.SetLayoutFlags(trailerOverlay, AbsoluteLayoutFlags.All);
                // Kept out of the accessibility tree so the item is announced once, through the
                // still.
                AutomationProperties.SetIsInAccessibleTree(trailerOverlay, false);
                // Hidden for plain stills; only items whose view model sets the flag show the play
                // icon and play a video.
                trailerOverlay.SetBinding(IsVisibleProperty, nameof(MovieImagesWithTrailersViewModel.ShowTrailerOverlay));

                var trailerOverlayTap = new TapGestureRecognizer();
                trailerOverlayTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(MovieImagesWithTrailersViewModel.VideoCommand));
                trailerOverlay.GestureRecognizers.Add(trailerOverlayTap);
                layout.Children.Add(trailerOverlay);

                return layout;
            });

        /// <summary>
        /// Creates the template for a cast member item.
        /// </summary>
        /// <returns>The cast member template.</returns>
        private DataTemplate CreateCastMemberTemplate() =>
            new DataTemplate(() => new CastMemberItemTemplate());

        /// <summary>
        /// Item content for the carousel's DataTemplate, built in MovieDetailInfoView.Layout.
        /// </summary>
        private object LoadImageItemTemplate() => CreateMovieImageTemplate().CreateContent();

        /// <summary>
        /// Item content for the cast list's DataTemplate, built in MovieDetailInfoView.Layout.
        /// </summary>
        private object LoadCastMemberTemplate() => CreateCastMemberTemplate().CreateContent();

        #endregion
    }
}
