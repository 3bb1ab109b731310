/*
 * Wraps one watch-list movie's metadata for the home page and exposes commands to play its
 * trailer, open its detail page and remove it from the account's watch list. The constructor
 * stores the data and wires each handler through SetupAsyncCommand. The static helper builds one
 * item per movie in a list. Setting MovieData also announces ShowTrailerOverlay, since that flag
 * is derived from the primary trailer URL.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using Lanrovo.Mobile.Forms.Enums;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.Utilities;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.ViewModels
{
	public class HomeWatchListItemViewModel : TalvabexViewModel
	{
		MovieMetaData _movieData;

		public MovieMetaData MovieData
		{
			get { return _movieData; }
			set 
			{ 
				SetProperty(ref _movieData, value);
				// ShowTrailerOverlay is computed from MovieData, so it must be re-announced here
				// or a bound overlay would keep its old visibility.
				RaisePropertyChanged(nameof(ShowTrailerOverlay));
			}
		}

		/// <summary>
		/// True only when MovieData, its PrimaryTrailer and that trailer's Url are all present and
		/// the Url is not blank; a null at any step gives false.
		/// </summary>
		public bool ShowTrailerOverlay => !string.IsNullOrWhiteSpace(MovieData?.PrimaryTrailer?.Url);

		#region Play Trailer

		public ICommand PlayTrailerCommand { get; protected set; }

		async Task PlayTrailerHandler()
		{
			// Same test as ShowTrailerOverlay, so tapping an item with no trailer does nothing.
			if (string.IsNullOrWhiteSpace(MovieData?.PrimaryTrailer?.Url)) return;

			// If no ITalvabexVideoService is registered in the scope, the tap is ignored without a
			// message.
			if (Scope.TryResolve(out ITalvabexVideoService videoService))
				await videoService.PlayTrailer(MovieData.PrimaryTrailer);
		}

		#endregion

		#region Show Movie Details

		public ICommand ShowMovieDetailsCommand { get; protected set; }

		async Task ShowMovieDetailsHandler()
		{
			var parameters = new MovieDetailViewModel.Parameters
			{
				LanrovoId = MovieData.LanrovoId
			};
			
			// With a selected theater the detail page opens in theater mode for that theater;
			// otherwise Theater and MovieDetailMode keep their Parameters defaults.
			if (MobileApp.Instance.SelectedTheater != null)
			{
				// We have a selected theater, pass it along
				parameters.Theater = MobileApp.Instance.SelectedTheater;
				parameters.MovieDetailMode = MovieDetailMode.Theater;
			}
			
			await Navigate<MovieDetailViewModel, MovieDetailViewModel.Parameters>(parameters, animated: true);
		}

		#endregion

		#region Remove Movie

		public ICommand RemoveMovieCommand { get; protected set; }

		async Task RemoveMovieHandler()
		{
			// The account call reports success as a bool: true shows a 3000 toast naming the
			// movie, false shows an alert; this item does not take itself out of any list here.
			if (await Account.Instance.RemoveMovieFromWatchListAsync(MovieData.LanrovoId))
			{
				// Show toast message that movie has been removed.
				ShowPopToast($"{MovieData.Title} removed from watch list", 3000);
			}
			else
			{
				// Show error that something has gone wrong.
				ShowAlert("Remove Error", "Unable to remove movie from your watch list. Please check connection and try again.", "OK");
			}
		}

		#endregion
		
		public HomeWatchListItemViewModel(ILifetimeScope scope, MovieMetaData movieData) : base(scope)
		{
			MovieData = movieData;
			
			PlayTrailerCommand = SetupAsyncCommand(PlayTrailerHandler);
			ShowMovieDetailsCommand = SetupAsyncCommand(ShowMovieDetailsHandler);
			RemoveMovieCommand = SetupAsyncCommand(RemoveMovieHandler);
		}

		#region Static Helper Functions

		/// <summary>
		/// Items keep the input order and all share the given scope; an empty list gives an empty
		/// collection.
		/// </summary>
		public static ObservableRangeCollection<HomeWatchListItemViewModel>
			MovieMetaDataToViewModel(ILifetimeScope scope, List<MovieMetaData> movieMetaDataList)
		{
			var watchList = new ObservableRangeCollection<HomeWatchListItemViewModel>();
			
			foreach (var movie in movieMetaDataList)
			{
				watchList.Add(new HomeWatchListItemViewModel(scope, movie));
			}

			return watchList;
		}
		#endregion
		
	}
}
