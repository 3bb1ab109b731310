/*
 * Builds a view model with one command, created in the constructor through the base class's async
 * command helper, that navigates to MovieRewardsMembershipManagementViewModel when invoked.
 */
using Autofac;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class MovieRewardsMYMLauncherViewModel : TalvabexViewModel
    {
        public MovieRewardsMYMLauncherViewModel(ILifetimeScope scope) : base(scope)
        {
            ShowManageYourMembershipCommand = SetupAsyncCommand(ShowManageYourMembershipHandler);
        }

        public ICommand ShowManageYourMembershipCommand { get; set; }

        async Task ShowManageYourMembershipHandler()
        {
            await Navigate<MovieRewardsMembershipManagementViewModel>();
        }
    }
}
