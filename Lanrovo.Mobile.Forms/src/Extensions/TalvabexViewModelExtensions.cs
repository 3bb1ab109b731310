/*
 * Lets a TalvabexViewModel check whether a consent screen is needed, show it if so, and return
 * whether it did. The agreement check asks Account.Instance whether an agreement is required after
 * renewal and opens the agreement as a modal. The tracking-transparency check asks the supplied
 * IDataPrivacyMgr and replaces the main page. Both can wrap the work in a progress indicator and
 * pass an optional completion handler to the screen they open.
 */
using System.Threading.Tasks;

using Lanrovo.Mobile.Forms.ViewModels;

using Lanrovo.Mobile.Forms.Services;



namespace Lanrovo.Mobile.Forms.Extensions
{
    public static class TalvabexViewModelExtensions
    {
        public static async  Task<bool> IsAgreementRequired(this TalvabexViewModel viewModel,
                                                                     bool showProgress = false,
                                                                     System.Func<Task> completionHandler = null)
        {
            // A modal is already showing, so the check is skipped and false is returned, which
            // callers cannot tell apart from no agreement being required.
            if (viewModel.ModalNavigationExists)
            {
                viewModel.Tracer.TraceWarn(viewModel.GetType().Name, $"*** Not displaying agreement prompt because another modal is already being displayed and the navigation service does not support nested modal workflows ***");

                return false;
            }

            try
            {
                if (showProgress)
                {
                    viewModel.ShowProgress();
                }

                var shouldPrompt = await Account.Instance.IsAgreementRequiredAfterRenew();
                if (shouldPrompt)
                {
                    await viewModel.NavigateModal<AgreementViewModel, AgreementViewModel.Parameter>(new AgreementViewModel.Parameter
                    { 
                        RequestedBy = viewModel.RequestedBy,
                        CompletionHandler = completionHandler
                    }, false);
                }

                return shouldPrompt;
            }
            finally
            {
                // Runs even when the account check or the navigation throws, so the progress
                // indicator shown above is never left on screen.
                if (showProgress)
                {
                    viewModel.DismissProgress();
                }
            }
        }



        public static async Task<bool> IsAppTrackingTransparencyRequired(this TalvabexViewModel viewModel,
                                                                         IDataPrivacyMgr dataPrivacyMgr,
                                                                         bool showProgress = false,
                                                                         System.Func<Task> completionHandler = null)
        {
            try
            {
                if (showProgress)
                {
                    viewModel.ShowProgress();
                }

                // The check here is synchronous with no modal guard, and the screen becomes the
                // main page instead of being pushed as a modal.
                var shouldPrompt = dataPrivacyMgr.ShouldShowAppTrackingTransparencyPrompt();
                if (shouldPrompt)
                {
                    await viewModel.SetMainPage<AppTrackingTransparencyViewModel, AppTrackingTransparencyViewModel.Parameter>(new AppTrackingTransparencyViewModel.Parameter
                    { 
                        RequestedBy = viewModel.RequestedBy,
                        CompletionHandler = completionHandler
                    }, false);
                }

                return shouldPrompt;
            }
            finally
            {
                if (showProgress)
                {
                    viewModel.DismissProgress();
                }
            }
        }
    }
}
