/*
 * A view model with no members of its own; it relies entirely on TalvabexViewModel and the given
 * scope.
 */
using Autofac;
using Lanrovo.Mobile.Forms.Views;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class ShowtimeSortModeViewModel : TalvabexViewModel
    {
        public ShowtimeSortModeViewModel(ILifetimeScope scope) : base(scope)
        {

        }
    }
}
