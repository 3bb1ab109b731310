/*
 * Builds the movie detail card in code: an image carousel with page dots, poster, title, rating
 * and runtime, synopsis, an expand icon, and two grids that start hidden (cast, release date and
 * genre; VR age, height and how-it-works). Most text and visibility are bound to the view model,
 * and colours and styles come from dynamic theme resources.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PancakeView;
using Xamarin.CommunityToolkit.Converters;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using Lanrovo.Mobile.Forms.CustomElements;
using Lanrovo.Mobile.Forms.Effects;
using Lanrovo.Mobile.Forms.ViewModels;

namespace Lanrovo.Mobile.Forms.Views
{
	public partial class MovieDetailInfoView : TalvabexContentView<MovieDetailInfoViewModel>
	{
		private PancakeView MainStack;
		private CarouselView ImagesCarousel;
		/// <summary>
		/// Created before the carousel so the carousel can take it as its IndicatorView; shifted up
		/// 30 to overlap the images.
		/// </summary>
		private IndicatorView indicatorView;
		private CachedImage MovieStillPlaceHolder;
		private CachedImage MoviePoster;
		private MultiLineLabel MovieTitle;
		private StackLayout RatingRuntimeStack;
		private ThemeLabel MovieRating;
		private ThemeLabel MovieRunRate;
		private ThemeLabel VRSubTitle;
		private MultiLineLabel MovieDesc;
		private Image ExpandedInfoImage;
		/// <summary>
		/// Starts hidden; the expand icon's tap is routed to OnExpandToggle.
		/// </summary>
		private Grid ExpandedMovieDetailsGrid;
		private ThemeLabel castLabel;
		private TalvabexScrollView scrollView;
		private Label releaseDateTitleLabel;
		private Label releaseDateLabel;
		private Label genreTitleLabel;
		private Label genreLabel;
		private Grid VRMovieDetailsGrid;
		private Label AgeTitleLabel;
		private Label AgeDescLabel;
		private Label HeightDescLabel;
		private Label VrHowDoesItWorkTitleLabel;
		private MultiLineLabel VRHowDoesItWorksDesc;

		private void InitializeComponent()
		{
			var inverseBool = new InvertedBoolConverter();
			Resources = new ResourceDictionary { { "InverseBool", inverseBool } };
			SetDynamicResource(VisualElement.BackgroundColorProperty, "backgroundColor");

			MainStack = new PancakeView
			{
				Padding = new Thickness(0),
				CornerRadius = new CornerRadius(0, 0, 10, 10),
				Shadow = new DropShadow { Opacity = 0.1f, Offset = new Point(10, 10), Color = Color.Black }
			};
			MainStack.SetDynamicResource(VisualElement.BackgroundColorProperty, "cardBackgroundColor");

			var contentStack = new StackLayout();

			indicatorView = new IndicatorView
			{
				TranslationY = -30,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				IndicatorSize = 7,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			indicatorView.SetDynamicResource(IndicatorView.IndicatorColorProperty, "indicatorInactiveColor");
			indicatorView.SetBinding(VisualElement.IsVisibleProperty, "ShowCarouselIndicators");
			indicatorView.SetDynamicResource(IndicatorView.SelectedIndicatorColorProperty, "indicatorActiveColor");

			ImagesCarousel = new CarouselView
			{
				BackgroundColor = Color.Transparent,
				Margin = new Thickness(0),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				HorizontalScrollBarVisibility = ScrollBarVisibility.Never,
				IndicatorView = indicatorView,
				Position = 0,
				Loop = false,
				VerticalOptions = LayoutOptions.StartAndExpand,
				ItemTemplate = new DataTemplate(LoadImageItemTemplate)
			};
			ImagesCarousel.SetBinding(ItemsView.ItemsSourceProperty, "MovieImagesWithTrailersList");
			contentStack.Children.Add(ImagesCarousel);
			contentStack.Children.Add(indicatorView);

			MovieStillPlaceHolder = new CachedImage();
			MovieStillPlaceHolder.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowImages", converter: inverseBool));
			contentStack.Children.Add(MovieStillPlaceHolder);

			MoviePoster = new CachedImage
			{
				Margin = new Thickness(20, -60, 0, 0),
				Aspect = Aspect.AspectFit,
				BackgroundColor = Color.Transparent,
				BitmapOptimizations = true,
				ErrorPlaceholder = "poster_placeholder_1",
				HeightRequest = 120,
				HorizontalOptions = LayoutOptions.Start,
				LoadingPlaceholder = "poster_placeholder_1",
				RetryCount = 3,
				VerticalOptions = LayoutOptions.Start,
				WidthRequest = 80
			};
			MoviePoster.SetBinding(CachedImage.SourceProperty, "Movie.HiResMoviePosterUrl");
			MoviePoster.Transformations.Add(new CornersTransformation
			{
				BottomLeftCornerSize = 4,
				BottomRightCornerSize = 4,
				CornersTransformType = CornerTransformType.AllRounded,
				CropHeightRatio = 0,
				CropWidthRatio = 0,
				TopLeftCornerSize = 4,
				TopRightCornerSize = 4
			});
			MoviePoster.Effects.Add(new ViewShadowEffect());
			contentStack.Children.Add(MoviePoster);

			MovieTitle = new MultiLineLabel
			{
				Margin = new Thickness(120, -45, 20, 0),
				LabelStyle = ThemeLabelStyle.CardHeaderLarge
			};
			MovieTitle.SetValue(MultiLineLabel.LineCountProperty, 3);
			MovieTitle.SetBinding(Label.TextProperty, "MovieTitle");
			contentStack.Children.Add(MovieTitle);

			var attributeStack = new StackLayout
			{
				Margin = new Thickness(30, 0, 0, 0),
				HorizontalOptions = LayoutOptions.Center,
				Orientation = StackOrientation.Horizontal
			};
			attributeStack.SetBinding(VisualElement.IsVisibleProperty, "HasMovieAttributes");
			var attributeTap = new TapGestureRecognizer();
			attributeTap.Tapped += TapGestureRecognizer_OnTapped;
			attributeStack.GestureRecognizers.Add(attributeTap);
			var attributeTitle = new ThemeLabel { LabelStyle = ThemeLabelStyle.ItemTitle };
			attributeTitle.SetBinding(Label.TextProperty, "MovieAttributeTitle");
			attributeStack.Children.Add(attributeTitle);
			var attributeImage = new Image
			{
				WidthRequest = 15,
				HeightRequest = 15,
				HorizontalOptions = LayoutOptions.Fill
			};
			attributeImage.SetDynamicResource(Image.SourceProperty, "guestServicesImage");
			attributeStack.Children.Add(attributeImage);
			contentStack.Children.Add(attributeStack);

			RatingRuntimeStack = new StackLayout
			{
				Margin = new Thickness(120, 0, 20, 0),
				Orientation = StackOrientation.Horizontal,
				Spacing = 20
			};
			RatingRuntimeStack.SetBinding(VisualElement.IsVisibleProperty, "IsRuntimeStackVisible");
			MovieRating = new ThemeLabel { LabelStyle = ThemeLabelStyle.ItemTitle };
			MovieRating.SetBinding(VisualElement.IsVisibleProperty, "IsRatingVisible");
			MovieRating.SetBinding(Label.TextProperty, "MpaaRating");
			RatingRuntimeStack.Children.Add(MovieRating);
			MovieRunRate = new ThemeLabel { LabelStyle = ThemeLabelStyle.ItemTitle };
			MovieRunRate.SetBinding(VisualElement.IsVisibleProperty, "IsRuntimeVisible");
			MovieRunRate.SetBinding(Label.TextProperty, "RunTime");
			RatingRuntimeStack.Children.Add(MovieRunRate);
			contentStack.Children.Add(RatingRuntimeStack);

			VRSubTitle = new ThemeLabel
			{
				Margin = new Thickness(120, 0, 0, 0),
				IsVisible = false,
				LabelStyle = ThemeLabelStyle.ItemTitle
			};
			VRSubTitle.SetBinding(Label.TextProperty, "VRSubTitle");
			contentStack.Children.Add(VRSubTitle);

			MovieDesc = new MultiLineLabel
			{
				Margin = new Thickness(20, 20, 20, 15),
				LabelStyle = ThemeLabelStyle.MovieSynopsis
			};
			MovieDesc.SetBinding(VisualElement.IsVisibleProperty, "IsSynopsisVisible");
			MovieDesc.SetValue(MultiLineLabel.LineCountProperty, 3);
			MovieDesc.SetValue(MultiLineLabel.LineSpacingProperty, 1.5f);
			MovieDesc.SetBinding(Label.TextProperty, "Synopsis");
			contentStack.Children.Add(MovieDesc);

			ExpandedInfoImage = new Image
			{
				Margin = new Thickness(0, 0, 0, 12),
				HorizontalOptions = LayoutOptions.Fill
			};
			ExpandedInfoImage.SetDynamicResource(Image.SourceProperty, "expandImage");
			var expandTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
			expandTap.Tapped += OnExpandToggle;
			ExpandedInfoImage.GestureRecognizers.Add(expandTap);
			contentStack.Children.Add(ExpandedInfoImage);

			ExpandedMovieDetailsGrid = new Grid { IsVisible = false };
			ExpandedMovieDetailsGrid.RowDefinitions.Add(new RowDefinition { Height = 20 });
			ExpandedMovieDetailsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			ExpandedMovieDetailsGrid.RowDefinitions.Add(new RowDefinition { Height = 22 });
			ExpandedMovieDetailsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

			castLabel = new ThemeLabel
			{
				Margin = new Thickness(20, 0, 20, 0),
				LabelStyle = ThemeLabelStyle.Header,
				Text = "Cast"
			};
			Grid.SetRow(castLabel, 0);
			castLabel.SetBinding(VisualElement.IsVisibleProperty, "IsCastVisible");
			ExpandedMovieDetailsGrid.Children.Add(castLabel);

			scrollView = new TalvabexScrollView
			{
				HorizontalScrollBarVisibility = ScrollBarVisibility.Never,
				Orientation = ScrollOrientation.Horizontal
			};
			Grid.SetRow(scrollView, 1);
			scrollView.SetBinding(VisualElement.IsVisibleProperty, "IsCastVisible");
			var castStack = new StackLayout
			{
				Padding = new Thickness(20, 10, 20, 30),
				Orientation = StackOrientation.Horizontal,
				Spacing = 15,
				VerticalOptions = LayoutOptions.Start
			};
			castStack.SetBinding(BindableLayout.ItemsSourceProperty, "Movie.CastMembers");
			castStack.SetBinding(VisualElement.IsVisibleProperty, "IsCastVisible");
			BindableLayout.SetItemTemplate(castStack, new DataTemplate(LoadCastMemberTemplate));
			scrollView.Content = castStack;
			ExpandedMovieDetailsGrid.Children.Add(scrollView);

			releaseDateTitleLabel = new Label
			{
				Margin = new Thickness(20, 0, 240, 0),
				HorizontalTextAlignment = TextAlignment.Start,
				Text = "Release Date"
			};
			Grid.SetRow(releaseDateTitleLabel, 2);
			releaseDateTitleLabel.SetBinding(VisualElement.IsVisibleProperty, "MovieReleaseDateIsVisible");
			releaseDateTitleLabel.SetDynamicResource(VisualElement.StyleProperty, "sectionHeaderStyle");
			ExpandedMovieDetailsGrid.Children.Add(releaseDateTitleLabel);

			releaseDateLabel = new Label
			{
				Margin = new Thickness(20, 0, 200, 39),
				HorizontalTextAlignment = TextAlignment.Start
			};
			Grid.SetRow(releaseDateLabel, 3);
			releaseDateLabel.SetBinding(VisualElement.IsVisibleProperty, "MovieReleaseDateIsVisible");
			releaseDateLabel.SetDynamicResource(VisualElement.StyleProperty, "smallTextStyle");
			releaseDateLabel.SetBinding(Label.TextProperty, "MovieReleaseDate");
			ExpandedMovieDetailsGrid.Children.Add(releaseDateLabel);

			genreTitleLabel = new Label
			{
				Margin = new Thickness(198, 0, 20, 0),
				HorizontalTextAlignment = TextAlignment.Start,
				Text = "Genre"
			};
			Grid.SetRow(genreTitleLabel, 2);
			genreTitleLabel.SetBinding(VisualElement.IsVisibleProperty, "MovieGenreIsVisible");
			genreTitleLabel.SetDynamicResource(VisualElement.StyleProperty, "sectionHeaderStyle");
			ExpandedMovieDetailsGrid.Children.Add(genreTitleLabel);

			genreLabel = new Label
			{
				Margin = new Thickness(198, 0, 20, 39),
				HorizontalTextAlignment = TextAlignment.Start
			};
			Grid.SetRow(genreLabel, 3);
			genreLabel.SetBinding(VisualElement.IsVisibleProperty, "MovieGenreIsVisible");
			genreLabel.SetDynamicResource(VisualElement.StyleProperty, "smallTextStyle");
			genreLabel.SetBinding(Label.TextProperty, "Genres");
			ExpandedMovieDetailsGrid.Children.Add(genreLabel);
			contentStack.Children.Add(ExpandedMovieDetailsGrid);

			VRMovieDetailsGrid = new Grid { IsVisible = false };
			VRMovieDetailsGrid.RowDefinitions.Add(new RowDefinition { Height = 20 });
			VRMovieDetailsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			VRMovieDetailsGrid.RowDefinitions.Add(new RowDefinition { Height = 50 });
			VRMovieDetailsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

			AgeTitleLabel = new Label
			{
				Margin = new Thickness(20, 0, 0, 0),
				HorizontalTextAlignment = TextAlignment.Start,
				Text = "Age Restriction"
			};
			Grid.SetRow(AgeTitleLabel, 0);
			AgeTitleLabel.SetDynamicResource(VisualElement.StyleProperty, "sectionHeaderStyle");
			VRMovieDetailsGrid.Children.Add(AgeTitleLabel);

			AgeDescLabel = new Label
			{
				Margin = new Thickness(20, 10, 290, 0),
				HorizontalTextAlignment = TextAlignment.Start,
				Text = "Ages 10+"
			};
			Grid.SetRow(AgeDescLabel, 1);
			AgeDescLabel.SetDynamicResource(VisualElement.StyleProperty, "smallTextStyle");
			VRMovieDetailsGrid.Children.Add(AgeDescLabel);

			HeightDescLabel = new Label
			{
				Margin = new Thickness(90, 10, 0, 0),
				HorizontalTextAlignment = TextAlignment.Start,
				Text = "48 Minimun Height"
			};
			Grid.SetRow(HeightDescLabel, 1);
			HeightDescLabel.SetDynamicResource(VisualElement.StyleProperty, "smallTextStyle");
			VRMovieDetailsGrid.Children.Add(HeightDescLabel);

			VrHowDoesItWorkTitleLabel = new Label
			{
				Margin = new Thickness(20, 30, 0, 0),
				HorizontalTextAlignment = TextAlignment.Start,
				Text = "How Does It Work?"
			};
			Grid.SetRow(VrHowDoesItWorkTitleLabel, 2);
			VrHowDoesItWorkTitleLabel.SetBinding(VisualElement.IsVisibleProperty, "IsVRHowItWorksVisible");
			VrHowDoesItWorkTitleLabel.SetDynamicResource(VisualElement.StyleProperty, "sectionHeaderStyle");
			VRMovieDetailsGrid.Children.Add(VrHowDoesItWorkTitleLabel);

			VRHowDoesItWorksDesc = new MultiLineLabel
			{
				Margin = new Thickness(20, 10, 20, 20),
				LabelStyle = ThemeLabelStyle.MovieSynopsis,
				LineBreakMode = LineBreakMode.WordWrap
			};
			Grid.SetRow(VRHowDoesItWorksDesc, 3);
			VRHowDoesItWorksDesc.SetBinding(VisualElement.IsVisibleProperty, "IsVRHowItWorksVisible");
			VRHowDoesItWorksDesc.SetValue(MultiLineLabel.LineCountProperty, 6);
			VRHowDoesItWorksDesc.SetValue(MultiLineLabel.LineSpacingProperty, 1.5f);
			VRHowDoesItWorksDesc.SetDynamicResource(VisualElement.StyleProperty, "smallTextStyle");
			VRHowDoesItWorksDesc.SetBinding(Label.TextProperty, "VRHowDoesItWorksDesc");
			VRMovieDetailsGrid.Children.Add(VRHowDoesItWorksDesc);
			contentStack.Children.Add(VRMovieDetailsGrid);

			MainStack.Content = contentStack;
			Content = MainStack;
		}

		/// <summary>
		/// Adds nothing beyond the base behaviour.
		/// </summary>
		protected override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();
		}
    }
}
