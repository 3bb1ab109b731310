using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using CommunityToolkit.Mvvm.Messaging;
using Lanrovo.Mobile.Forms.Messages;
using Lanrovo.Mobile.Forms.Services.Teal;
using Lanrovo.Mobile.Forms.Validation;
using Lanrovo.Mobile.Forms.Views;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    /// <summary>
    /// The search screen, usually shown modally: searches movies, theatres, cities, rewards and
    /// site pages for the terms and hands the matches to OmniSearchResultsViewModel, which the page
    /// shows three of per kind. Picking a city makes it the searched location and returns to the
    /// home tab, which lists the theatres near it.
    /// </summary>
    public class OmniSearchViewModel : TalvabexViewModel
    {
        private const int PreviewCount = 3;
        private const int MinimumSearchLength = 2;

        private readonly ValidatableObject<string> _searchTerm = new ValidatableObject<string>();
        private OmniSearchResultsViewModel _searchResultsViewModel;
        private bool _showSearchInstructions = true;

        public OmniSearchViewModel(ILifetimeScope scope) : base(scope)
        {
            Title = "Search";
            InAppMessagePageName = "OmniSearch";
            AutoTrackTealiumPageView = true;

            PerformSearchCommand = SetupAsyncCommand(PerformSearchHandler, commandCoordinatorScope: CommandCoordinatorScope.ViewModel);
            ClearSearchCommand = SetupCommand(ClearSearchHandler, commandCoordinatorScope: CommandCoordinatorScope.ViewModel);
        }

        /// <summary>
        /// The terms typed in the search entry.
        /// </summary>
        public ValidatableObject<string> SearchTerm => _searchTerm;

        /// <summary>
        /// The hint shows until the first search and again after clearing.
        /// </summary>
        public bool ShowSearchInstructions
        {
            get => _showSearchInstructions;
            private set => SetProperty(ref _showSearchInstructions, value);
        }

        /// <summary>
        /// The last search's matches; null before the first search.
        /// </summary>
        public OmniSearchResultsViewModel SearchResultsViewModel
        {
            get => _searchResultsViewModel;
            private set => SetProperty(ref _searchResultsViewModel, value);
        }

        public ICommand PerformSearchCommand { get; }

        public ICommand ClearSearchCommand { get; }

        public override async Task Initialize()
        {
            await base.Initialize();
            WeakReferenceMessenger.Default.Register<CityStateLocationMessage>(this, OnCitySelected);
        }

        public override void Stop()
        {
            base.Stop();
            WeakReferenceMessenger.Default.UnregisterAll(this);
            SearchResultsViewModel?.Stop();
        }

        #region Search
        private async Task PerformSearchHandler()
        {
            var terms = SearchTerm.Value?.Trim() ?? string.Empty;
            SearchTerm.ClearErrors();
            if (terms.Length < MinimumSearchLength)
            {
                SearchTerm.AddError($"Please enter at least {MinimumSearchLength} characters.");
                return;
            }

            if (MobileApp.Instance.Mode != ApplicationMode.Online)
            {
                ShowAlert("Offline", "You must be online to search.", "OK");
                return;
            }

            try
            {
                IsBusy = true;
                ShowProgress();

                var response = await new MobileClient().OmniSearchResultsAsync(terms);
                var results = BuildResults(terms, response?.Data ?? new OmniSearchResultsModel());

                SearchResultsViewModel?.Stop();
                SearchResultsViewModel = results;
                ShowSearchInstructions = false;

                TrackSearch(terms, results.TotalResultsCount);
            }
            catch (Exception ex)
            {
                HandleException(ex, "Search Error");
            }
            finally
            {
                IsBusy = false;
                DismissProgress();
            }
        }

        /// <summary>
        /// Every match becomes its row view model; each kind keeps the full list for "view all" and
        /// its first three for this page. Rows learn whether search is modal, so they close it
        /// before they navigate.
        /// </summary>
        private OmniSearchResultsViewModel BuildResults(string terms, OmniSearchResultsModel model)
        {
            var results = new OmniSearchResultsViewModel(Scope, terms) { InModalNavigation = InModalNavigation };

            results.MovieSearchResults = Rows(model.Movies, movie => new OmniSearchMovieItemViewModel(Scope, movie));
            results.MovieSearchResultsPreview = results.MovieSearchResults.Take(PreviewCount).ToList();

            results.TheaterSearchResults = Rows(model.Theaters, theater => new TheaterItemViewModel(Scope, theater));
            results.TheaterSearchResultsPreview = results.TheaterSearchResults.Take(PreviewCount).ToList();

            results.CitySearchResults = Rows(model.Cities, city => new LocationViewModel(Scope, city));
            results.CitySearchResultsPreview = results.CitySearchResults.Take(PreviewCount).ToList();

            results.RewardSearchResults = Rows(model.Rewards, reward => new OmniSearchRewardItemViewModel(Scope, reward));
            results.RewardSearchResultsPreview = results.RewardSearchResults.Take(PreviewCount).ToList();

            results.ContentPageSearchResults = Rows(model.ContentPages, page => new OmniSearchContentPageItemViewModel(Scope, page));
            results.ContentPageSearchResultsPreview = results.ContentPageSearchResults.Take(PreviewCount).ToList();

            return results;
        }

        private List<TRow> Rows<TItem, TRow>(IEnumerable<TItem> items, Func<TItem, TRow> create)
            where TItem : class
            where TRow : TalvabexViewModel
        {
            return (items ?? Enumerable.Empty<TItem>())
                .Where(item => item != null)
                .Select(item =>
                {
                    var row = create(item);
                    row.InModalNavigation = InModalNavigation;
                    return row;
                })
                .ToList();
        }

        private static void TrackSearch(string terms, int resultsCount)
        {
            try
            {
                var data = new Dictionary<string, object>();
                data.SafeAdd("search_keyword", terms);
                data.SafeAdd("search_results", resultsCount);
                TealiumService.TrackEvent("search", data);
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
        }

        private void ClearSearchHandler()
        {
            SearchTerm.Value = string.Empty;
            SearchTerm.ClearErrors();
            SearchResultsViewModel?.Stop();
            SearchResultsViewModel = null;
            ShowSearchInstructions = true;
        }
        #endregion

        #region City picked
        /// <summary>
        /// The city becomes the searched location, as a typed city and state would: as with the
        /// Home ZIP popup, the home tab reloads the theatres near it and tells the other tabs
        /// (ZipCodeUpdatedMessage).
        /// </summary>
        private async void OnCitySelected(object recipient, CityStateLocationMessage message)
        {
            var location = message?.Location;
            if (location == null || string.IsNullOrWhiteSpace(location.City))
                return;

            try
            {
                MobileApp.Instance.LastSearchedZipCode = string.IsNullOrWhiteSpace(location.State)
                    ? location.City.Trim()
                    : $"{location.City.Trim()}, {location.State.Trim()}";
                MobileApp.Instance.LastSearchedMode = MobileApp.LastSearchMode.ZipCode;
                WeakReferenceMessenger.Default.Send(new ZipCodeEntryMessage(MobileApp.Instance.LastSearchedZipCode));

                if (InModalNavigation)
                {
                    await DismissModal();
                }
                else
                {
                    await Close();
                }

                WeakReferenceMessenger.Default.Send(new MainPageGoToTabMessage(MainPageTab.Home));
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
        }
        #endregion
    }
}
