/*
 * A confirmation screen view model with one Done command, wired in the constructor through the
 * base class's async command helper, that awaits Close.
 */
using Autofac;

using System.Threading.Tasks;
using System.Windows.Input;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class MFADisabledConfirmationViewModel : TalvabexViewModel
    {
        public ICommand DoneCommand { get; protected set; }
        async Task DoneHandler()
        {
            await Close();
        }

        public MFADisabledConfirmationViewModel(ILifetimeScope scope) : base(scope)
        {
            DoneCommand = SetupAsyncCommand(DoneHandler);
        }
    }
}
