/*
 * Wraps one movie search result, exposing its cast as a single string and a command that opens the
 * movie detail page for it.
 */
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class OmniSearchMovieItemViewModel : TalvabexViewModel
    {
        public Movie Movie { get; set; }
        public string CastString
        {
            get
            {
                // Names are joined with a bare comma, so ["A", "B"] gives "A,B"; a null Movie or
                // null Cast gives an empty string.
                return string.Join(",", Movie?.Cast ?? Enumerable.Empty<string>());
            }
        }


        public OmniSearchMovieItemViewModel(Autofac.ILifetimeScope scope, Movie movie) : base(scope)
        {
            Movie = movie;

            NavigateToMovieDetailsCommand = SetupAsyncCommand(NavigateToMovieDetails);
        }

        public ICommand NavigateToMovieDetailsCommand { get; protected set; }

        private async Task NavigateToMovieDetails()
        {
            if (InModalNavigation)
            {
                await DismissModal();
            }
            // Movie must be a BasicMovie or a derived type for the cast to succeed. The theater is
            // null when MobileApp.Instance is null.
            await Navigate<MovieDetailViewModel, MovieDetailViewModel.Parameters>(new MovieDetailViewModel.Parameters { LanrovoId = ((BasicMovie)Movie).LanrovoId, Theater = MobileApp.Instance?.SelectedTheater });
        }
    }
}
