/*
 * Holds the movie results for a search result screen titled Movies, taking the list from the
 * navigation parameters in Prepare.
 */
using System.Collections.Generic;
using Autofac;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class OmniSearchMovieResultViewModel : TalvabexViewModel<OmniSearchMovieResultViewModel.Parameters>
    {
        public class Parameters
        {
            public List<OmniSearchMovieItemViewModel> Movies { get; set; }
            
            public Parameters()
            {
                Movies = new List<OmniSearchMovieItemViewModel>();
            }
        }
        
        public List<OmniSearchMovieItemViewModel> Movies { get; set; }

        public OmniSearchMovieResultViewModel(ILifetimeScope scope) : base(scope)
        {
            Title = "Movies";
        }

        /// <summary>
        /// A null parameter keeps the current list; a Parameters built without setting Movies
        /// passes an empty list rather than null, and that same list instance is stored.
        /// </summary>
        public override void Prepare(Parameters parameter)
        {
            if (parameter != null)
            {
                Movies = parameter.Movies;
            }
        }
    }
}
