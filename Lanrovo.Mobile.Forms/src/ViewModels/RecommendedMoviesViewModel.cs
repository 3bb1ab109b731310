/*
 * Builds the recommendation rail for one target page from the account's recommended movies and
 * reports which recommendation types were shown. GetRecommendedMovies filters the list, replaces
 * RecommendedMoviesItems with one RecommendedMoviesItemViewModel per movie and toggles
 * ShowRecommendedMoviePanel. It then calls TrackRecMovieRailImpression, which sends one impression
 * event per distinct recommendation type. IsBusy stays true for the whole load and is reset even
 * when the load fails.
 */
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using CommunityToolkit.Mvvm.ComponentModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public partial class RecommendedMoviesViewModel : TalvabexViewModel
    {
        [ObservableProperty] bool showRecommendedMoviePanel;

        /// <summary>
        /// Assigned through the property below so each replacement raises a change notification;
        /// GetRecommendedMovies is the only place here that assigns it.
        /// </summary>
        ObservableCollection<RecommendedMoviesItemViewModel> _recommendedMoviesItems;
        public ObservableCollection<RecommendedMoviesItemViewModel> RecommendedMoviesItems
        {
            get => _recommendedMoviesItems;
            set { _recommendedMoviesItems = value; RaisePropertyChanged(nameof(RecommendedMoviesItems)); }
        }

        public RecommendedMoviesViewModel(Autofac.ILifetimeScope scope) : base(scope) { }

        /// <summary>
        /// Walks the current items on a thread-pool thread and deduplicates by the value GetRecType
        /// derives from each item's recommendation text. Example: items whose types come out A, B,
        /// A produce two impression events, one for A and one for B.
        /// </summary>
        public async Task TrackRecMovieRailImpression()
        {
            try
            {
                var uniqueItems = new HashSet<string>();
                await Task.Run(() =>
                {
                    // Loop through the RecommendedMoviesItems
                    foreach (var item in RecommendedMoviesItems)
                    {
                        var recType = GetRecType(item.RecommendedItemText);

                        if (item != null && !uniqueItems.Contains(recType))
                        {
                            string elementName = $"rec movie rail_{recType}|impression";

                            var parms = new Dictionary<string, string>
                            {
                                { AnalyticsRecommendedMovieParams.ElementName, elementName }
                            };

                            Analytics.MeasureEvent(AnalyticsEventIds.Impression, parms);

                            uniqueItems.Add(recType);
                        }
                    }
                });
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
        }

        public async Task GetRecommendedMovies(TargetPage targetPage)
        {
            try
            {
                IsBusy = true;

                // Keeps only movies for the requested page that have a still image, which each
                // item exposes as its image URL. List.FindAll returns an empty list rather than
                // null when nothing matches.
                List<MovieMetaData> recommendedItems = Account.Instance.RecommendedMovies.FindAll(x => x.TargetPage == targetPage && !string.IsNullOrEmpty(x.PrimaryMovieStill));

                if (recommendedItems != null && recommendedItems.Any() )
                {
                    // Both assignments go through the setter, so bindings are notified twice:
                    // first with no collection, then with the new empty one.
                    RecommendedMoviesItems = null; 
                    RecommendedMoviesItems = new ObservableCollection<RecommendedMoviesItemViewModel>();
                    MakeThreadSafe(RecommendedMoviesItems);

                    foreach (var item in recommendedItems)
                    {
                        RecommendedMoviesItems.Add(new RecommendedMoviesItemViewModel(Scope, item));
                    }

                    // Notifies again once all items are added, so views that read the collection
                    // only on a property change pick up the filled list.
                    RaisePropertyChanged(nameof(RecommendedMoviesItems));

                    ShowRecommendedMoviePanel = true;

                    // Impressions are recorded 100 ms after the panel is shown, and awaiting them
                    // keeps IsBusy set until tracking finishes.
                    await Task.Delay(100);

                    await TrackRecMovieRailImpression();
                }
                else
                {
                    // With no matching movies the panel is hidden, but the previous
                    // RecommendedMoviesItems stay in place.
                    ShowRecommendedMoviePanel = false;
                }
            }
            catch(Exception ex)
            {
                // Any failure while building the rail also hides the panel.
                ShowRecommendedMoviePanel = false;
                MobileApp.Instance.LogException(ex);
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
