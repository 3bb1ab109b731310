/*
 * Holds a header and detail text that are set once in the constructor and read-only afterwards;
 * everything else comes from the base view model.
 */
using Autofac;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class InformationViewModel : SubscriptionsBaseViewModel
    {
        public string HeaderText { get; }

        public string DetailText { get; }

        public InformationViewModel(ILifetimeScope scope, string headerText, string detailText) 
            : base(scope)
        {
            HeaderText = headerText;
            DetailText = detailText;
        }
    }
}
