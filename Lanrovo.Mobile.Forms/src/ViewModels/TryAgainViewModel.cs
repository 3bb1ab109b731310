/*
 * Mirrors an owning view model's ShowTryAgain flag and carries a retry command, with optional
 * header and help text. The flag is copied once when constructed, then kept in step by a
 * PropertyChanged handler on the owner.
 */
using System.Windows.Input;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class TryAgainViewModel : TalvabexViewModel
    {
        private readonly TalvabexViewModel _showTryAgainViewModel;

        public TryAgainViewModel(TalvabexViewModel showTryAgainViewModel, ICommand tryAgainCommand)
        : base(showTryAgainViewModel.Scope)
        {
            _showTryAgainViewModel = showTryAgainViewModel;

            TryAgainCommand = tryAgainCommand;

            // Initialize synchronizing property
            ShowTryAgain = _showTryAgainViewModel.ShowTryAgain;

            // Register handler for owning view model so this can keep
            // its fields synchronized
            _showTryAgainViewModel.PropertyChanged += HandleOwnerPropertyChanged;
        }

        /// <summary>
        /// Chains to the two-argument constructor first, so the flag sync and command are in place
        /// before the texts are set.
        /// </summary>
        public TryAgainViewModel(TalvabexViewModel showTryAgainViewModel, ICommand tryAgainCommand, 
                string tryAgainHeaderText, string tryAgainHelpText) 
        : this(showTryAgainViewModel, tryAgainCommand)
        {
            TryAgainHeaderText = tryAgainHeaderText;

            TryAgainHelpText = tryAgainHelpText;
        }

        private void HandleOwnerPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            // Only the ShowTryAgain change is copied; other owner property changes are ignored.
            if (eventArgs.PropertyName == nameof(ShowTryAgain))
            {
                ShowTryAgain = _showTryAgainViewModel.ShowTryAgain;
            }
        }

    }
}
