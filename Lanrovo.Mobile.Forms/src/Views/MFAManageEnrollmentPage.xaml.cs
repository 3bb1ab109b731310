/*
 * Lets the user turn two-factor sign-in on or off with a switch. Turning it on enrolls the current
 * customer, opens a verification page in enrollment mode, and then closes this page. Turning it
 * off first opens a modal verification page: its completion handler unenrolls the customer and its
 * cancel handler closes this page. The toggle handler is attached when the view model is set and
 * detached in Stop, and the busy flag is cleared in finally on every path.
 */
using System;
using System.Threading.Tasks;
using Lanrovo.Mobile.Forms.Enums;
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MFAManageEnrollmentPage : TalvabexContentPage<MFAManageEnrollmentViewModel>
    {
        #region Constructor

        public MFAManageEnrollmentPage() 
            => InitializeComponent();

        #endregion

        #region Events

        protected override void OnViewModelSet()
        {
             base.OnViewModelSet();
            // Attaching here rather than in the constructor means ViewModel exists whenever the
            // handler runs. Stop removes this same handler, so each subscription here needs that
            // matching removal.
            ManageMFARow.Switch.Toggled += OnEnableMFASwitchOnToggled;
        }

        public override void Stop()
        {
            base.Stop();
            ManageMFARow.Switch.Toggled -= OnEnableMFASwitchOnToggled;
        }

        /// <summary>
        /// The async void signature suits an event handler, and the catch below keeps exceptions
        /// from awaited calls from escaping it.
        /// </summary>
        private async void OnEnableMFASwitchOnToggled(object sender, ToggledEventArgs e)
        {
            try
            {
                // busy
                ViewModel.IsBusy = true;

                // e.Value is the switch's new state, so true means the user has just turned it on.
                if (e.Value)
                {
                    //if so, lets try to enroll in 2FA
                    var enrollmentSucceeded = await Account.Instance.EnrollMFA(Account.Instance.Customer.Id);
                    if (enrollmentSucceeded)
                    {
                        //go to verification code page
                        var param = new MFAVerifyViewModel.Parameters { verifyMode = MFAVerifyMode.DuringEnrollment, };
                        await ViewModel.Navigate<MFAVerifyViewModel, MFAVerifyViewModel.Parameters>(param, true);

                        //done with this page as well, goodbye!
                        await ViewModel.Close();
                    }
                    else
                    {
                        var title = "Error Enrolling";
                        var message = $"Error enrolling in {Title}. Please try again.";
                        var cancel = "OK";
                        ViewModel.ShowAlert(title, message, cancel);
                    }
                    // Returning here skips the disable path below, while finally still clears the
                    // busy flag.
                    return;
                }
                //show modal verification page to make sure the user trusts this device
                var param2 = new MFAVerifyViewModel.Parameters {

                    verifyMode = MFAVerifyMode.AccountInfoChange,
                    CompletionHandler = OnVerificationCodeVerified,
                    CancelHandler = OnVerificationCodeCancelled,
                };

                // The busy flag is cleared once this navigation call returns; unenrolling happens
                // later, only if the verify page calls the completion handler.
                await ViewModel.NavigateModal<MFAVerifyViewModel, MFAVerifyViewModel.Parameters>(param2, true);
                return;

            }
            catch (Exception exc)
            {
                MobileApp.Instance.LogException(exc);
                var title = "Error (Un)enrolling";
                var message = $"Error (un)enrolling in {Title}. Please try again.";
                var cancel = "OK";
                ViewModel.ShowAlert(title, message, cancel);
            }
            finally
            {
                ViewModel.IsBusy = false;
            }
        }

        /// <summary>
        /// Runs as the verify page's completion handler, so unenrolling is attempted only after the
        /// code is verified.
        /// </summary>
        private async Task OnVerificationCodeVerified()
        {
            //Attempt unenrolling
            var enrologyUserSucceeded = await Account.Instance.UnenrollMFA(Account.Instance.Customer.Id);
            if (enrologyUserSucceeded)
            {
                //go to disabled page
               await ViewModel.NavigateModal<MFADisabledConfirmationViewModel>(true);
            }
            else
            {
                var title = "Error Unenrolling";
                var message = $"Error unenrolling in {Title}. Please try again.";
                var cancel = "OK";
                ViewModel.ShowAlert(title, message, cancel);
            }
        }

        /// <summary>
        /// Cancelling verification closes this page without unenrolling, so two-factor sign-in
        /// stays enabled.
        /// </summary>
        private async Task OnVerificationCodeCancelled()
        {
            await ViewModel.Close();
        }

        #endregion
    }
}
