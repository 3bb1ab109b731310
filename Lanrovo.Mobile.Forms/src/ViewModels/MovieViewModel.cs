/*
 * Wraps a BasicMovie for movie screens, exposing derived display text and commands for tap, long
 * press and trailer playback. FromBasicMovie copies the movie and its first attribute's name,
 * description and image into observable properties, and FromBasicMovieList maps a sequence through
 * it in order. Taps go through Navigate to the movie detail page with the stored ShowDate, closing
 * any modal first when InModalNavigation is set, while long presses open a popup page instead.
 * MovieStillSource reads Movie without a null check, so Movie must be set first.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Essentials;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.Enums;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.Views;
using System.Windows;
using Autofac;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using Attribute = Lanrovo.Web.Umbraco.Mobile.ApiModels.Attribute;

namespace Lanrovo.Mobile.Forms.ViewModels
{
	public partial class MovieViewModel : TalvabexViewModel
	{
		#region Observable Properties

		[ObservableProperty]
		BasicMovie _movie;

		[ObservableProperty]
		bool _playShows;

		[ObservableProperty]
		DateTime _showDate;

		[ObservableProperty]
		Attribute _firstMovieAttribute;

		[ObservableProperty]
		bool _hasMovieAttributes;

		[ObservableProperty]
		string _movieAttributeTitle;

		[ObservableProperty]
		string _movieAttributeDescription;

		[ObservableProperty]
		string _movieAttributeImageUrl;

		#endregion Observable Properties

		#region Constructors
		public MovieViewModel(ILifetimeScope scope) : base(scope)
		{
		}
		#endregion Constructors
		/// <summary>
		/// The attribute list may be null or empty; the attribute-derived properties then fall back
		/// to null or an empty string and HasMovieAttributes to false. The movie itself must be
		/// non-null, or the property reads throw.
		/// </summary>
		public static MovieViewModel FromBasicMovie(ILifetimeScope scope, BasicMovie movie, DateTime showDate, bool inModalNavigation = false)
		{
			MovieViewModel movieVM = new MovieViewModel(scope)
			{
				Movie = movie,
				FirstMovieAttribute = movie.Attributes?.FirstOrDefault(),
				HasMovieAttributes = movie.Attributes?.Any() ?? false,
				MovieAttributeTitle = movie.Attributes?.FirstOrDefault()?.Name ?? string.Empty,
				MovieAttributeDescription = movie.Attributes?.FirstOrDefault()?.Description ?? string.Empty,
				MovieAttributeImageUrl = movie.Attributes?.FirstOrDefault()?.ImageUrl ?? string.Empty,
				PlayShows = true,
				ShowDate = showDate,
				InModalNavigation = inModalNavigation
			};

			// PlayShows starts true and is cleared when there is no trailer or its URL is null; a
			// blank but non-null URL leaves it true, though VideoCommand still won't play it.
			if (movieVM.Movie.PrimaryTrailer == null || movieVM.Movie.PrimaryTrailer.Url == null) movieVM.PlayShows = false;

			return movieVM;
		}

		/// <summary>
		/// Every movie gets the same scope, date and modal flag, the output order matches the
		/// input, and an empty sequence yields an empty list.
		/// </summary>
		public static List<MovieViewModel> FromBasicMovieList(ILifetimeScope scope, IEnumerable<BasicMovie> basicMovieList, DateTime showDate, bool inModalNavigation = false)
		{
			List<MovieViewModel> movies = new List<MovieViewModel>();

			foreach (BasicMovie bm in basicMovieList) movies.Add(MovieViewModel.FromBasicMovie(scope, bm, showDate, inModalNavigation));

			return movies;
		}

		

		/// <summary>
		/// Picks one line of sub-text: a VR movie shows its attribute name, a movie with no rating
		/// shows only its runtime, and otherwise the line shows rating and runtime. RunTime is in
		/// minutes, so 135 gives "2 hr 15 min". Returns empty when Movie is null.
		/// </summary>
		public string MovieTitleSubInfo
		{
			get
			{
				var subInfo = string.Empty;

				if (Movie != null)
				{
					// Show attribute names if that's all we have
					// at the moment only VR is supported
					if (Movie.FlagVirtualReality)
					{
						subInfo = Movie.PrintAttributeName;
					}
					else if (string.IsNullOrWhiteSpace(Movie.MpaaRating))
					{
						var tempTime = TimeSpan.FromMinutes(Movie.RunTime);
						subInfo = $"{tempTime.Hours} hr {tempTime.Minutes} min";
					}
					else if (string.IsNullOrWhiteSpace(Movie.RunTime.ToString()))
					{
						subInfo = $"{Movie.MpaaRating}";
					}
					else
					{
						var tempTime = TimeSpan.FromMinutes(Movie.RunTime);
						// Four spaces separate rating and runtime, so PG-13 with 105 minutes gives
						// "PG-13    1 hr 45 min".
						subInfo = $"{Movie.MpaaRating}    {tempTime.Hours} hr {tempTime.Minutes} min";
					}
				}

				return subInfo;
			}
		}

		/// <summary>
		/// Falls back to the app's placeholder image resource when the still is null or empty.
		/// </summary>
		public string MovieStillSource
		{
			get
			{
				if (!string.IsNullOrEmpty(Movie.PrimaryMovieStill))
				{
					return Movie.PrimaryMovieStill;
				}
				else
				{
					return App.Current.NamedResources.movieStillPlaceholder;
				}
			}
		}

		#region -- Interactivity Commands --

		/// <summary>
		/// A new command is built on every read. It returns without playing when the trailer URL is
		/// missing or blank, or when no ITalvabexVideoService is registered in the scope.
		/// </summary>
		public System.Windows.Input.ICommand VideoCommand => new Command(async () =>
		{
			if (string.IsNullOrWhiteSpace(Movie?.PrimaryTrailer?.Url))
				return;

			if (Scope.TryResolve<ITalvabexVideoService>(out var videoService))
			{
				await videoService.PlayTrailer(Movie.PrimaryTrailer);
			}
		});

		/// <summary>
		/// A new command is created each time this property is read.
		/// </summary>
		public System.Windows.Input.ICommand NavigateToMovieDetailsCommand => SetupAsyncCommand<BasicMovie>(NavigateToMovieDetails, true);

		private async Task NavigateToMovieDetails(BasicMovie basicMovie)
		{
			// Inside a modal, the modal is dismissed first. The detail page then gets the selected
			// theater (null if MobileApp.Instance is null) and this ShowDate.
			if(InModalNavigation)
            {
				await DismissModal();
            }

			await Navigate<MovieDetailViewModel, MovieDetailViewModel.Parameters> (new MovieDetailViewModel.Parameters() 
			{ 
				LanrovoId = basicMovie.LanrovoId, 
				Theater = MobileApp.Instance?.SelectedTheater,
				SelectedDate = ShowDate 
			});
		}

		// NavigateToMovieDetails command is more appropriate based on use.
		public System.Windows.Input.ICommand FeaturedMovieItemTappedCommand => new Command<BasicMovie>
			((movie) => FeaturedMovieTapped(movie));

		/// <summary>
		/// Sends only the movie id, so the detail page gets no theater or date from this path.
		/// </summary>
		private void FeaturedMovieTapped(BasicMovie movieMetaData)
		{
			Navigate<MovieDetailViewModel, MovieDetailViewModel.Parameters>(new MovieDetailViewModel.Parameters() { LanrovoId = movieMetaData.LanrovoId });
		}

		public System.Windows.Input.ICommand LongPressedCommand => SetupAsyncCommand<BasicMovie> (LongPressedHandler);

		/// <summary>
		/// A null movie does nothing. An exception from the haptic call, the dismissal, building
		/// the popup or pushing it is logged, and the remaining steps are skipped.
		/// </summary>
		private async Task LongPressedHandler(BasicMovie basicMovie)
		{
			// Not all platforms support the haptic feedback,
			// so exceptions here are caught and logged
			if (basicMovie != null)
            {
				try
				{
					HapticFeedback.Perform(HapticFeedbackType.LongPress);
					if(InModalNavigation)
					{
						await DismissModal();
					}

					var parameters = new MovieDetailViewModel.Parameters()
					{
						LanrovoId = basicMovie.LanrovoId,
						Theater = MobileApp.Instance.SelectedTheater,
						MovieDetailMode = MovieDetailMode.Theater
					};

					// The popup receives the movie converted to metadata, together with the
					// Theater-mode detail parameters built above.
					var viewModel = new MovieInfoPopupViewModel(Scope, basicMovie.ToMovieMetaData(), parameters);
					var movieInfoPage = new MovieInfoPopUpPage
					{
						BindingContext = viewModel
					};
					await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(movieInfoPage);
				}
				catch(Exception ex)
                {
					// Log the exception
					MobileApp.Instance.LogException(ex);
                }
			}
		}

		#endregion -- Interactivity Commands --

	}
}
