/*
 * Backs a post-registration screen that offers to turn on two-factor authentication. Fixed strings
 * feed the view, and three async commands built in the constructor open the MFA FAQ, return to the
 * Rewards tab, or start enrollment. Enrollment asks the account service to enroll the current
 * customer. On success it closes this screen and navigates to verification, handing over a
 * callback that opens the confirmation screen. A false reply and a thrown exception both end in
 * the same error alert.
 */
using Autofac;
using Lanrovo.Mobile.Forms.Enums;
using Lanrovo.Mobile.Forms.Views;

using System.Threading.Tasks;
using System.Windows.Input;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class MFADuringRegistrationViewModel : TalvabexViewModel
    {
        public string TopMessageText => "Enable two-factor authentication";
        public string SecurityMessageText => "Add a layer of security to your account.";
        public string LearnMoreCTA => "Learn More";
        public string TWOFAButtonText => "Yes, Enable 2FA";
        public string WelcomeText => "Welcome to Lanrovo Movie Rewards";
        public string ThanksText => "Thanks for joining, Movie Fan!";
        public string AccountCreatedText => "Your account was successfully created.";
        public string MovieRewardsButtonText => "Explore Movie Rewards";

        private bool _hasBackButton;

        public bool HasBackButton
        {
            get { return _hasBackButton; }
            // Raises a change notification on every set, even when the value does not change.
            set { _hasBackButton = value; RaisePropertyChanged(nameof(HasBackButton)); }
        }

        public MFADuringRegistrationViewModel(ILifetimeScope scope) : base(scope)
        {
            ManageMFAEnrollmentCommand = SetupAsyncCommand(MFAEnrollmentHandler);
            ExploreMovieRewardsCommand = SetupAsyncCommand(ExploreMovieRewardsHandler);
            MFAFaqCommand = SetupAsyncCommand(MFAFaqCommandHandler);
        }

        public ICommand MFAFaqCommand { get; protected set; }

        private async Task MFAFaqCommandHandler()
        {
            // Opens the FAQ list filtered to the MFA category instead of the full list.
            await Navigate<FAQListViewModel, FAQListViewModel.Parameters>(new FAQListViewModel.Parameters { Category = FAQListViewModel.FaqCategory.MFA });
        }

        public ICommand ExploreMovieRewardsCommand { get; protected set; }

        public async Task ExploreMovieRewardsHandler()
        {
            HasBackButton = true;
            // Navigation is cleared back to the root first, and only then is the Rewards tab
            // selected.
            await ClearToRoot();
            SetActiveTab(MainPageTab.Rewards);
        }

        public ICommand ManageMFAEnrollmentCommand { get; }

        private async Task MFAEnrollmentHandler()
        {
            try
            {
                // IsBusy stays true for the whole enrollment call and is reset in the finally
                // block on every exit, including both early returns.
                IsBusy = true;
                var response = await Account.Instance.EnrollMFA(Account.Instance.Customer.Id);
                // A false reply is handled like an exception: the same alert is shown and no
                // navigation happens.
                if (response)
                {
                    HasBackButton = true;

                    // The completion handler is handed to the verification screen; when invoked,
                    // it opens the confirmation screen with the manage-devices button hidden.
                    var parameters = new MFAVerifyViewModel.Parameters
                    {
                        verifyMode = MFAVerifyMode.DuringEnrollment,
                        CompletionHandler = async () =>
                        {
                            await Navigate<MFAConfirmationViewModel, MFAConfirmationViewModel.Parameters>(new MFAConfirmationViewModel.Parameters { ShowManageDevicesButton = false });
                        }
                    };
                    // This screen is closed before verification is opened, and both steps are
                    // awaited in that order.
                    await Close();
                    await Navigate<MFAVerifyViewModel, MFAVerifyViewModel.Parameters>(parameters);
                }
                else
                {
                    string title = "Error Enrolling";
                    string message = "Error enrolling in Two-Factor Authentication. Please try again.";
                    string buttonTitle = "OK";
                    ShowAlert(title, message, buttonTitle);
                    return;
                }
            }
            catch (System.Exception ex)
            {
                // The exception is logged, unlike the false-reply branch, and the user sees the
                // same message either way.
                MobileApp.Instance.LogException(ex);
                string title = "Error Enrolling";
                string message = "Error enrolling in Two-Factor Authentication. Please try again.";
                string buttonTitle = "OK";
                ShowAlert(title, message, buttonTitle);
                return;
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
