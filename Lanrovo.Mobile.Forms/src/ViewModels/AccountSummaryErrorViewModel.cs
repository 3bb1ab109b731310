/*
 * Error-state view model for the account summary that reuses the try-again base with an empty
 * header and a fixed help message.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using System.Windows.Input;

namespace Lanrovo.Mobile.Forms.ViewModels;

public class AccountSummaryErrorViewModel : TryAgainViewModel
{
    public AccountSummaryErrorViewModel(AccountDashboardViewModel dashboardViewModel, ICommand tryAgainCommand) : base(dashboardViewModel, tryAgainCommand)
    {
        TryAgainHeaderText = string.Empty;
        TryAgainHelpText = "Some account information failed to download";
    }
}
