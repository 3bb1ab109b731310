/*
 * Fetches the featured movie list once on initialization and turns each movie into an item view
 * model for a scroller. A flag shows the scroller only when a fetch returned at least one movie.
 * The constructor marks the model busy and prepares the shared collection. Initialize runs the
 * base setup and then the fetch, which clears the busy flag however it ends.
 */
using Autofac;
using Lanrovo.Mobile.Forms.Utilities;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using CommunityToolkit.Mvvm.ComponentModel;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public partial class FeaturedScrollerViewModel : TalvabexViewModel
    {
        [ObservableProperty]
        ObservableRangeCollection<FeaturedScrollerItemViewModel> _featuredScrollerItems;

        [ObservableProperty]
        public bool _shouldShowFeaturedScroller = false;

        public FeaturedScrollerViewModel(ILifetimeScope scope) 
            : base(scope)
        {
            // Starts busy so the view shows loading before Initialize has run.
            IsBusy = true;
            FeaturedScrollerItems = new ObservableRangeCollection<FeaturedScrollerItemViewModel>();
            MakeThreadSafe(FeaturedScrollerItems);
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            await GetFeaturedScroller();
        }

        private async Task GetFeaturedScroller()
        {
            try
            {
                IsBusy = true;
                ShouldShowFeaturedScroller = false;
                var client = new MoviesClient();
                var response = await client.GetFeaturedScroller();
                // A null FeaturedMovies makes the lifted comparison false, so null and empty lists
                // both reach the else branch, which leaves the earlier items in place but hidden.
                if (response.Data.FeaturedMovies?.Count > 0)
                {
                    FeaturedScrollerItems.Clear();
                    FeaturedScrollerItems.AddRange(response.Data.FeaturedMovies.Select(featuredMovie =>
                    {
                        return new FeaturedScrollerItemViewModel(Scope, featuredMovie);
                    }).ToList());
                    ShouldShowFeaturedScroller = true;
                }
                else
                {
                    ShouldShowFeaturedScroller = false;
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a null Data, hides the scroller and is both logged and
                // traced under the class name.
                ShouldShowFeaturedScroller = false;
                MobileApp.Instance.LogException(ex);
                MobileApp.Instance.TraceError("FeaturedScrollerViewModel", ex.ToString());
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
