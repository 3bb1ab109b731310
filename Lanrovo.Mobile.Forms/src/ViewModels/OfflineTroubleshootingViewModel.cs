/*
 * Screen with no behavior beyond what the base view model provides.
 */
using Autofac;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class OfflineTroubleshootingViewModel : TalvabexViewModel
    {
        public OfflineTroubleshootingViewModel(ILifetimeScope scope) : base(scope) { }
    }
}
