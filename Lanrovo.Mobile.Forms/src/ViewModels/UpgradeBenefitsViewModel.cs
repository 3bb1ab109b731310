/*
 * Shows upgrade benefits using the parent subscriptions view model. It copies that parent's
 * ShowTryAgain flag once at construction and takes a retry command from the caller.
 */
using System.Windows.Input;
using Autofac;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class UpgradeBenefitsViewModel : TalvabexViewModel
    {
        public SubscriptionsMainViewModel SubMainVM { get; }

        public UpgradeBenefitsViewModel(ILifetimeScope scope, SubscriptionsMainViewModel subMainVM, ICommand tryAgainCommand) : base(scope)
        {
            SubMainVM = subMainVM;
            ShowTryAgain = SubMainVM.ShowTryAgain;
            TryAgainCommand = tryAgainCommand;
        }
    }
}
