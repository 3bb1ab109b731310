/*
 * Holds the content page results for a search result screen titled Pages, taking the list from the
 * navigation parameters in Prepare.
 */
using System.Collections.Generic;
using Autofac;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class OmniSearchContentResultViewModel : TalvabexViewModel<OmniSearchContentResultViewModel.Parameters>
    {
        public class Parameters
        {
            public List<OmniSearchContentPageItemViewModel> ContentPages { get; set; }
            
            public Parameters()
            {
                ContentPages = new List<OmniSearchContentPageItemViewModel>();
            }
        }
        
        public List<OmniSearchContentPageItemViewModel> ContentPages { get; set; }

        public OmniSearchContentResultViewModel(ILifetimeScope scope) : base(scope)
        {
            Title = "Pages";
        }

        /// <summary>
        /// A null parameter keeps the current list; a Parameters built without setting ContentPages
        /// passes an empty list rather than null, and that list instance is shared, not copied.
        /// </summary>
        public override void Prepare(Parameters parameter)
        {
            if (parameter != null)
            {
                ContentPages = parameter.ContentPages;
            }
        }
    }
}
