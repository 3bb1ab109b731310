/*
 * Exposes the customer's two-factor enrollment flag and a command that opens the approved-devices
 * page. The flag is read from the account on each access, so it has no backing field or change
 * notice of its own.
 */
using System;
using System.Windows.Input;
using System.Threading.Tasks;
using Autofac;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class MFAManageEnrollmentViewModel : TalvabexViewModel
    {
        public bool IsMFAEnabled => Account.Instance.Customer.MFAEnrolled;

        public ICommand ManageMFADevicesCommand { get; }
        private async Task ManageMFADevicesHandler()
        {
            await Navigate<MFAManageDevicesViewModel>(true);
        }

        public MFAManageEnrollmentViewModel(ILifetimeScope scope) : base(scope)
        {
            Title = "Two-Factor Authentication";

            ManageMFADevicesCommand = SetupAsyncCommand(ManageMFADevicesHandler);
        }
    }
}
