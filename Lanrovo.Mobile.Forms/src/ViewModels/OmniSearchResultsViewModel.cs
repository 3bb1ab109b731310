/*
 * Holds the results of one omni search split into five categories (movies, theaters, cities,
 * rewards and content pages) for a results page. Each category has a full list and a separate
 * preview list, and both are assigned by callers. The derived flags read the full lists on every
 * get: a section shows when its list has any item, and its view-all link shows when the list has
 * more than three. The five view-all commands each navigate to a category page and pass that
 * category's full list. The search term given at construction is only used in the total-results
 * message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using Lanrovo.Mobile.Forms.Views;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class OmniSearchResultsViewModel : TalvabexViewModel
    {
        /// <summary>
        /// Read only by TotalResultsMessage; nothing else in the class uses it.
        /// </summary>
        private string SearchTerm { get; set; }
        private List<OmniSearchMovieItemViewModel> _movieSearchResults;
        /// <summary>
        /// The setter raises change only for this name; ShowMovieResults, ShowViewAllMovies,
        /// ShowEmptyListMessage and the total-count members are derived from it but are not raised
        /// by this setter.
        /// </summary>
        public List<OmniSearchMovieItemViewModel> MovieSearchResults {
            get => _movieSearchResults;
            set {
                _movieSearchResults = value;
                RaisePropertyChanged(nameof(MovieSearchResults));
            }
        }

        /// <summary>
        /// This list is separate from MovieSearchResults and is not derived from it in this class;
        /// the view-all flag counts the full list, not this one.
        /// </summary>
        private List<OmniSearchMovieItemViewModel> _movieSearchResultPreview;
        public List<OmniSearchMovieItemViewModel> MovieSearchResultsPreview
        {
            get => _movieSearchResultPreview;
            set
            {
                _movieSearchResultPreview = value;
                RaisePropertyChanged(nameof(MovieSearchResultsPreview));
            }
        }
        /// <summary>
        /// This is a lifted comparison, so a null list gives null &gt; 0, which is false, and the
        /// section stays hidden until a list is assigned.
        /// </summary>
        public bool ShowMovieResults
			=> MovieSearchResults?.Count > 0;

        /// <summary>
        /// True only for four or more items: a count of 4 gives true and 3 gives false, and a null
        /// list gives false as above.
        /// </summary>
        public bool ShowViewAllMovies
			=> MovieSearchResults?.Count > 3;

		private List<TheaterItemViewModel> _theaterSearchResults;
        public List<TheaterItemViewModel> TheaterSearchResults
        {
            get => _theaterSearchResults;
            set
            {
                _theaterSearchResults = value;
                RaisePropertyChanged(nameof(TheaterSearchResults));
            }
        }

        private List<TheaterItemViewModel> _theaterSearchResultsPreview;
        public List<TheaterItemViewModel> TheaterSearchResultsPreview
        {
            get => _theaterSearchResultsPreview;
            set
            {
                _theaterSearchResultsPreview = value;
                RaisePropertyChanged(nameof(TheaterSearchResultsPreview));
            }
        }
        /// <summary>
        /// The same null and more-than-three rules as the movie flags apply here and to the city,
        /// reward and content-page flags below.
        /// </summary>
        public bool ShowTheaterResults
			=> TheaterSearchResults?.Count > 0;

        public bool ShowViewAllTheaters
			=> TheaterSearchResults?.Count > 3;

		private List<LocationViewModel> _citySearchResults;
        public List<LocationViewModel> CitySearchResults
        {
            get => _citySearchResults;
            set
            {
                _citySearchResults = value;
                RaisePropertyChanged(nameof(CitySearchResults));
            }
        }

        private List<LocationViewModel> _citySearchResultsPreview;
        public List<LocationViewModel> CitySearchResultsPreview
        {
            get => _citySearchResultsPreview;
            set
            {
                _citySearchResultsPreview = value;
                RaisePropertyChanged(nameof(CitySearchResultsPreview));
            }
        }
        public bool ShowCityResults
			=> CitySearchResults?.Count > 0;

        public bool ShowViewAllCities
			=> CitySearchResults?.Count > 3;

		private List<OmniSearchRewardItemViewModel> _rewardSearchResults;
        public List<OmniSearchRewardItemViewModel> RewardSearchResults
        {
            get => _rewardSearchResults;
            set
            {
                _rewardSearchResults = value;
                RaisePropertyChanged(nameof(RewardSearchResults));
            }
        }

        private List<OmniSearchRewardItemViewModel> _rewardSearchResultsPreview;
        public List<OmniSearchRewardItemViewModel> RewardSearchResultsPreview
        {
            get => _rewardSearchResultsPreview;
            set
            {
                _rewardSearchResultsPreview = value;
                RaisePropertyChanged(nameof(RewardSearchResultsPreview));
            }
        }
        public bool ShowRewardResults
			=> RewardSearchResults?.Count > 0;

        public bool ShowViewAllRewards
			=> RewardSearchResults?.Count > 3;

		private List<OmniSearchContentPageItemViewModel> _contentPageSearchResults;
        public List<OmniSearchContentPageItemViewModel> ContentPageSearchResults
        {
            get => _contentPageSearchResults;
            set
            {
                _contentPageSearchResults = value;
                RaisePropertyChanged(nameof(ContentPageSearchResults));
            }
        }

        private List<OmniSearchContentPageItemViewModel> _contentPageSearchResultsPreview;
        public List<OmniSearchContentPageItemViewModel> ContentPageSearchResultsPreview
        {
            get => _contentPageSearchResultsPreview;
            set
            {
                _contentPageSearchResultsPreview = value;
                RaisePropertyChanged(nameof(ContentPageSearchResultsPreview));
            }
        }
        public bool ShowContentPageResults
			=> ContentPageSearchResults?.Count > 0;

        public bool ShowViewAllContentPages
			=> ContentPageSearchResults?.Count > 3;

		public string EmptyListMessage
			=> "No results found, please enter a different search criteria.";

		/// <summary>
		/// Each term is false when its list is null (null == 0 is false), so the message appears
		/// only when all five lists have been assigned and every one is empty.
		/// </summary>
		public bool ShowEmptyListMessage =>
            MovieSearchResults?.Count == 0
            && TheaterSearchResults?.Count == 0
            && CitySearchResults?.Count == 0
            && RewardSearchResults?.Count == 0
            && ContentPageSearchResults?.Count == 0;

        /// <summary>
        /// This is lifted addition: if any of the five lists is null, the whole sum is null and ??
        /// 0 yields 0 even when other lists hold items. For example, counts 2, 0, 1, 0, 3 give 6,
        /// but 2, null, 1, 0, 3 give 0.
        /// </summary>
        public int TotalResultsCount =>
            (MovieSearchResults?.Count
             + TheaterSearchResults?.Count
             + CitySearchResults?.Count
             + RewardSearchResults?.Count
             + ContentPageSearchResults?.Count) ?? 0;

        /// <summary>
        /// Follows TotalResultsCount, so it is false while any category list is null.
        /// </summary>
        public bool ShowTotalResultsMessage =>
            TotalResultsCount > 0;

        /// <summary>
        /// For example, six results for the term pizza reads 6 Search Results for 'pizza'.
        /// </summary>
        public string TotalResultsMessage =>
            $"{TotalResultsCount} Search Results for '{SearchTerm}'";

        /// <summary>
        /// Only stores the term and builds the five commands; the result lists start null, so every
        /// Show flag is false and the count is 0 until callers assign them.
        /// </summary>
        public OmniSearchResultsViewModel(ILifetimeScope scope, string searchTerm) : base(scope)
        {
            Title = "Search Results";
            SearchTerm = searchTerm;
            ViewAllMoviesCommand = SetupAsyncCommand(ViewAllMoviesHandler, true, false);
            ViewAllTheatersCommand = SetupAsyncCommand(ViewAllTheatersHandler, true, false);
            ViewAllCitiesCommand = SetupAsyncCommand(ViewAllCitiesHandler, true, false);
            ViewAllRewardsCommand = SetupAsyncCommand(ViewAllRewardsHandler, true, false);
            ViewAllContentPagesCommand = SetupAsyncCommand(ViewAllContentPagesHandler, true, false);
        }

        #region ViewAllMoviesCommand
        public ICommand ViewAllMoviesCommand { get; protected set; }
        /// <summary>
        /// Passes the full MovieSearchResults list, not the preview, to the movie results page; the
        /// other four handlers follow the same pattern for their category.
        /// </summary>
        private async Task ViewAllMoviesHandler()
        {
            await Navigate<OmniSearchMovieResultViewModel, OmniSearchMovieResultViewModel.Parameters>(
                new OmniSearchMovieResultViewModel.Parameters
                {
                    Movies = MovieSearchResults,
                });
        }
        #endregion ViewAllMoviesCommand

        #region ViewAllCitiesCommand
        public ICommand ViewAllCitiesCommand { get; protected set; }
        private async Task ViewAllCitiesHandler()
        {
            await Navigate<OmniSearchCityResultViewModel, OmniSearchCityResultViewModel.Parameters>(
                new OmniSearchCityResultViewModel.Parameters
                {
                    Cities = CitySearchResults,
                });
        }
        #endregion ViewAllCitiesCommand

        #region ViewAllTheatersCommand
        public ICommand ViewAllTheatersCommand { get; protected set; }
        private async Task ViewAllTheatersHandler()
        {
            await Navigate<OmniSearchTheaterResultViewModel, OmniSearchTheaterResultViewModel.Parameters>(
                new OmniSearchTheaterResultViewModel.Parameters
                {
                    Theaters = TheaterSearchResults,
                });
        }
        #endregion ViewAllTheatersCommand

        #region ViewAllRewardsCommand
        public ICommand ViewAllRewardsCommand { get; protected set; }
        private async Task ViewAllRewardsHandler()
        {
            await Navigate<OmniSearchRewardResultViewModel, OmniSearchRewardResultViewModel.Parameters>(
                new OmniSearchRewardResultViewModel.Parameters
                {
                    Rewards = RewardSearchResults,
                });
        }
        #endregion ViewAllRewardsCommand

        #region ViewAllContentPagesCommand
        public ICommand ViewAllContentPagesCommand { get; protected set; }
        private async Task ViewAllContentPagesHandler()
        {
            await Navigate<OmniSearchContentResultViewModel, OmniSearchContentResultViewModel.Parameters>(
                new OmniSearchContentResultViewModel.Parameters
                {
                    ContentPages = ContentPageSearchResults,
                });
        }
        #endregion ViewAllContentPagesCommand
    }
}
