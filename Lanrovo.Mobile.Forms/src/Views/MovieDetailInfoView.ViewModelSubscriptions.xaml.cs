/*
 * Keeps the movie detail view's controls in step with its view model in code. When the binding
 * context changes, each view-model property of interest is subscribed through the view model's
 * Bind method, and the callback copies that value onto a named control. Every subscription handle
 * sits in its own field so it can be disposed when the context is cleared or replaced. Some flags
 * feed two controls and so hold two subscriptions, and the Movie property drives both the poster
 * and the cast list.
 */
using System;
using System.Runtime.CompilerServices;
using Lanrovo.Mobile.Forms.Messages;
using Lanrovo.Mobile.Forms.Resources.StyleSheets;
using Lanrovo.Mobile.Forms.Services.Interfaces;
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;


namespace Lanrovo.Mobile.Forms.Views
{
	public partial class MovieDetailInfoView : TalvabexContentView<MovieDetailInfoViewModel>
	{
		/// <summary>
		/// One handle per subscription; each is disposed before its field is reassigned in
		/// OnBindingContextChanged, so a rebind never drops an earlier handle by overwriting it.
		/// </summary>
		private IDisposable _movieImagesWithTrailersListChangedDisposable;
		private IDisposable _showCarouselIndicatorsChangedDisposable;
		private IDisposable _showImageChangedDisposable;
		/// <summary>
		/// Despite its name, this holds the subscription on Movie that sets the poster source.
		/// </summary>
		private IDisposable _movieImageUrlChangedDisposable;
		private IDisposable _movieTitleChangedDisposable;
		private IDisposable _isRuntimeStackVisibleChangedDisposable;
		private IDisposable _isRatingVisibleChangedDisposable;
		private IDisposable _mpaaRatingChangedDisposable;
		private IDisposable _isRuntimeVisibleChangedDisposable;
		private IDisposable _runTimeChangedDisposable;
		/// <summary>
		/// Holds the subscription that copies the VRSubTitle text, not a visibility flag.
		/// </summary>
		private IDisposable _vrSubTitleVisibleChangedDisposable;
		private IDisposable _isSynopsisVisibleChangedDisposable;
		private IDisposable _synopsisTextChangedDisposable;
		private IDisposable _isCastVisibleChangedDisposable;
		private IDisposable _castMemberChangedDisposable;
		/// <summary>
		/// Fields with a 2 in the name are second subscriptions on a property that already has one,
		/// each driving a different control.
		/// </summary>
		private IDisposable _isCastVisibleChanged2Disposable;
		private IDisposable _movieReleaseDateIsVisibleChangedDisposable;
		private IDisposable _movieReleaseDateIsVisibleChanged2Disposable;
		private IDisposable _movieReleaseDateChangedDisposable;
		private IDisposable _movieGenreIsVisible2ChangedDisposable;
		private IDisposable _movieGenreIsVisibleChangedDisposable;
		private IDisposable _genresChangedDisposable;
		private IDisposable _isVrHowItWorksVisibleChangedDisposable;
		private IDisposable _isVrHowItWorksVisible2ChangedDisposable;
		private IDisposable _vrHowDoesItWorksDescChangedDisposable;

		/// <summary>
		/// Runs when the context is set or cleared. Clearing to null disposes every handle, and
		/// assigning a MovieDetailInfoViewModel disposes and recreates each handle against the new
		/// model. Any other non-null context skips both branches and leaves existing handles as
		/// they are.
		/// </summary>
		protected override void OnBindingContextChanged()
		{
			// Teardown comes before the base call, so handles tied to the old model are disposed
			// before the base class reacts to the change.
			if (BindingContext is null)
			{
				_movieImagesWithTrailersListChangedDisposable?.Dispose();
				_showCarouselIndicatorsChangedDisposable?.Dispose();
				_showImageChangedDisposable?.Dispose();
				_movieImageUrlChangedDisposable?.Dispose();
				_movieTitleChangedDisposable?.Dispose();
				_isRuntimeStackVisibleChangedDisposable?.Dispose();
				_isRatingVisibleChangedDisposable?.Dispose();
				_mpaaRatingChangedDisposable?.Dispose();
				_isRuntimeVisibleChangedDisposable?.Dispose();
				_runTimeChangedDisposable?.Dispose();
				_vrSubTitleVisibleChangedDisposable?.Dispose();
				_isSynopsisVisibleChangedDisposable?.Dispose();
				_synopsisTextChangedDisposable?.Dispose();
				_isCastVisibleChangedDisposable?.Dispose();
				_castMemberChangedDisposable?.Dispose();
				_isCastVisibleChanged2Disposable?.Dispose();
				_movieReleaseDateIsVisibleChangedDisposable?.Dispose();
				_movieReleaseDateIsVisibleChanged2Disposable?.Dispose();
				_movieReleaseDateChangedDisposable?.Dispose();
				_movieGenreIsVisible2ChangedDisposable?.Dispose();
				_movieGenreIsVisibleChangedDisposable?.Dispose();
				_genresChangedDisposable?.Dispose();
				_isVrHowItWorksVisibleChangedDisposable?.Dispose();
				_isVrHowItWorksVisible2ChangedDisposable?.Dispose();
				_vrHowDoesItWorksDescChangedDisposable?.Dispose();
				_vrHowDoesItWorksDescChangedDisposable = null;
			}

			base.OnBindingContextChanged();

			// The pattern match tests the type and gives a typed variable for the nameof lookups.
			// Example: switching from model A to model B skips the null branch, then each field
			// below has A's handle disposed and is reassigned to a handle on B.
			if (BindingContext is MovieDetailInfoViewModel ctx)
			{
				_movieImagesWithTrailersListChangedDisposable?.Dispose();
				// Bind takes the property name as a string, so nameof keeps it tied to the real
				// property through renames. The callback receives the view model and copies one
				// value onto one control.
				_movieImagesWithTrailersListChangedDisposable = ctx.Bind(nameof(ctx.MovieImagesWithTrailersList), vm =>
				{
					ImagesCarousel.ItemsSource = vm.MovieImagesWithTrailersList;
				});

				_showCarouselIndicatorsChangedDisposable?.Dispose();
				_showCarouselIndicatorsChangedDisposable = ctx.Bind(nameof(ctx.ShowCarouselIndicators), vm =>
				{
					indicatorView.IsVisible = vm.ShowCarouselIndicators;
				});

				_movieImageUrlChangedDisposable?.Dispose();
				// Movie is subscribed twice, here for the poster and further down for the cast
				// list. A null Movie sets the poster source to null through the null-conditional.
				_movieImageUrlChangedDisposable = ctx.Bind(nameof(ctx.Movie), vm =>
				{
					MoviePoster.Source = vm.Movie?.HiResMoviePosterUrl;
				});

				_movieTitleChangedDisposable?.Dispose();
				_movieTitleChangedDisposable = ctx.Bind(nameof(ctx.MovieTitle), vm =>
				{
					MovieTitle.Text = vm.MovieTitle;
				});

				_isRuntimeStackVisibleChangedDisposable?.Dispose();
				_isRuntimeStackVisibleChangedDisposable = ctx.Bind(nameof(ctx.IsRuntimeStackVisible), vm =>
				{
					RatingRuntimeStack.IsVisible = vm.IsRuntimeStackVisible;
				});

				_isRatingVisibleChangedDisposable?.Dispose();
				_isRatingVisibleChangedDisposable = ctx.Bind(nameof(ctx.IsRatingVisible), vm =>
				{
					MovieRating.IsVisible = vm.IsRatingVisible;
				});

				_mpaaRatingChangedDisposable?.Dispose();
				_mpaaRatingChangedDisposable = ctx.Bind(nameof(ctx.MpaaRating), vm =>
				{
					MovieRating.Text = vm.MpaaRating;
				});

				_isRuntimeVisibleChangedDisposable?.Dispose();
				_isRuntimeVisibleChangedDisposable = ctx.Bind(nameof(ctx.IsRuntimeVisible), vm =>
				{
					MovieRunRate.IsVisible = vm.IsRuntimeVisible;
				});

				_runTimeChangedDisposable?.Dispose();
				_runTimeChangedDisposable = ctx.Bind(nameof(ctx.RunTime), vm =>
				{
					MovieRunRate.Text = vm.RunTime;
				});

				_vrSubTitleVisibleChangedDisposable?.Dispose();
				_vrSubTitleVisibleChangedDisposable = ctx.Bind(nameof(ctx.VRSubTitle), vm =>
				{
					VRSubTitle.Text = vm.VRSubTitle;
				});

				// ShowImages controls only the carousel's visibility, separate from the item
				// source set above.
				_showImageChangedDisposable?.Dispose();
				_showImageChangedDisposable = ctx.Bind(nameof(ctx.ShowImages), vm =>
				{
					ImagesCarousel.IsVisible = vm.ShowImages;
				});

				_isSynopsisVisibleChangedDisposable?.Dispose();
				_isSynopsisVisibleChangedDisposable = ctx.Bind(nameof(ctx.IsSynopsisVisible), vm =>
				{
					MovieDesc.IsVisible = vm.IsSynopsisVisible;
				});

				_synopsisTextChangedDisposable?.Dispose();
				_synopsisTextChangedDisposable = ctx.Bind(nameof(ctx.Synopsis), vm =>
				{
					MovieDesc.Text = vm.Synopsis;
				});

				_isCastVisibleChangedDisposable?.Dispose();
				_isCastVisibleChangedDisposable = ctx.Bind(nameof(ctx.IsCastVisible), vm =>
				{
					castLabel.IsVisible = vm.IsCastVisible;
				});

				// Second handle on the same flag: IsCastVisible shows or hides the cast label and
				// its scroll view together.
				_isCastVisibleChanged2Disposable?.Dispose();
				_isCastVisibleChanged2Disposable = ctx.Bind(nameof(ctx.IsCastVisible), vm =>
				{
					scrollView.IsVisible = vm.IsCastVisible;
				});

				_castMemberChangedDisposable?.Dispose();
				_castMemberChangedDisposable = ctx.Bind(nameof(ctx.Movie), vm =>
				{
					// The cast items are attached to the scroll view's content layout rather than
					// to the scroll view itself. A null Movie passes null as the items source,
					// which clears the list.
					BindableLayout.SetItemsSource(scrollView.Content, vm.Movie?.CastMembers);
				});

				_movieReleaseDateIsVisibleChangedDisposable?.Dispose();
				_movieReleaseDateIsVisibleChangedDisposable = ctx.Bind(nameof(ctx.MovieReleaseDateIsVisible), vm =>
				{
					releaseDateTitleLabel.IsVisible = vm.MovieReleaseDateIsVisible;
				});

				_movieReleaseDateIsVisibleChanged2Disposable?.Dispose();
				// The release date flag drives both the title label and the value label, each
				// through its own handle.
				_movieReleaseDateIsVisibleChanged2Disposable = ctx.Bind(nameof(ctx.MovieReleaseDateIsVisible), vm =>
				{
					releaseDateLabel.IsVisible = vm.MovieReleaseDateIsVisible;
				});

				_movieReleaseDateChangedDisposable?.Dispose();
				_movieReleaseDateChangedDisposable = ctx.Bind(nameof(ctx.MovieReleaseDate), vm =>
				{
					releaseDateLabel.Text = vm.MovieReleaseDate;
				});

				_movieGenreIsVisible2ChangedDisposable?.Dispose();
				// As with the release date, the genre flag drives the title label here and the
				// value label in the next subscription.
				_movieGenreIsVisible2ChangedDisposable = ctx.Bind(nameof(ctx.MovieGenreIsVisible), vm =>
				{
					genreTitleLabel.IsVisible = vm.MovieGenreIsVisible;
				});

				_movieGenreIsVisibleChangedDisposable?.Dispose();
				_movieGenreIsVisibleChangedDisposable = ctx.Bind(nameof(ctx.MovieGenreIsVisible), vm =>
				{
					genreLabel.IsVisible = vm.MovieGenreIsVisible;
				});

				_genresChangedDisposable?.Dispose();
				_genresChangedDisposable = ctx.Bind(nameof(ctx.Genres), vm =>
				{
					genreLabel.Text = vm.Genres;
				});

				_isVrHowItWorksVisibleChangedDisposable?.Dispose();
				_isVrHowItWorksVisibleChangedDisposable = ctx.Bind(nameof(ctx.IsVRHowItWorksVisible), vm =>
				{
					VrHowDoesItWorkTitleLabel.IsVisible = vm.IsVRHowItWorksVisible;
				});

				_isVrHowItWorksVisible2ChangedDisposable?.Dispose();
				// The VR how-it-works flag drives both the title label and the description, so
				// both appear or hide together.
				_isVrHowItWorksVisible2ChangedDisposable = ctx.Bind(nameof(ctx.IsVRHowItWorksVisible), vm =>
				{
					VRHowDoesItWorksDesc.IsVisible = vm.IsVRHowItWorksVisible;
				});

				_vrHowDoesItWorksDescChangedDisposable?.Dispose();
				_vrHowDoesItWorksDescChangedDisposable = ctx.Bind(nameof(ctx.VRHowDoesItWorksDesc), vm =>
				{
					VRHowDoesItWorksDesc.Text = vm.VRHowDoesItWorksDesc;
				});
			}
		}
	}
}
