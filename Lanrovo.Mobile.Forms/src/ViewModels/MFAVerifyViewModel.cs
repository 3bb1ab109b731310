/*
 * Drives the two-factor code screen: the user picks email or SMS, a code is requested from the
 * customer API, and the typed code is verified along with an optional remember-this-device flag.
 * Prepare supplies the verify mode, button text, requesting page and the completion and cancel
 * callbacks. Initialize sends an email code at once when SMS is disabled in settings. On success
 * the flow refreshes sign-in when flagged, then returns to the requesting page, runs the
 * completion callback, or closes. Stop handles leaving without a verified code, choosing by mode
 * between signing out, unenrolling, or only showing a message.
 */
using Autofac;
using CommunityToolkit.Mvvm.Messaging;
using Lanrovo.Framework.Enums.Customer;
using Lanrovo.Mobile.Forms.Enums;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.Validation;
using Lanrovo.Mobile.Forms.Utilities;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using System.Windows.Input;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class MFAVerifyViewModel : TalvabexViewModel<MFAVerifyViewModel.Parameters>
    {
        #region Fields
        /// <summary>
        /// Supplied through Parameters. When set and RequestedBy is None, a successful verification
        /// closes this page first and then awaits this handler.
        /// </summary>
        private Func<Task> _completionHandler;
        /// <summary>
        /// Supplied through Parameters. Awaited from Stop only when the page is left without a
        /// successful verification.
        /// </summary>
        private Func<Task> _cancelHandler;

        /// <summary>
        /// Holds the chosen delivery method and starts at the enum's zero value until a method is
        /// selected. It selects the DetailsMessage wording, the resend target, the code-expiry
        /// resend and the provider sent in the verify request.
        /// </summary>
        private MfaCodeProvider _mfaCodeProvider;

        /// <summary>
        /// Assigned in the constructor only when the customer has a non-blank email. Otherwise it
        /// stays null, and the email texts end right after "to" because concatenating null adds
        /// nothing.
        /// </summary>
        private string _maskedEmailAddress;
        private string _maskedPhoneNumber;

        private string _button_Text;

        private bool _verifyMethodSelected;
        /// <summary>
        /// Becomes true only on a Success response. Stop reads it to decide whether the exit counts
        /// as a failed verification.
        /// </summary>
        private bool _verified;
        private bool _hasPhoneOnFile;
        #endregion

        #region Properties
        /// <summary>
        /// Picks the light or dark icon variant from the app's selected theme each time the
        /// property is read.
        /// </summary>
        public string SVGEmailImageSource => App.Current.SelectedTheme == AppTheme.Light ? 
            "resource://Lanrovo.Mobile.Forms.Images.email-1.svg?assembly=Lanrovo.Mobile.Forms" : 
            "resource://Lanrovo.Mobile.Forms.Images.email-2.svg?assembly=Lanrovo.Mobile.Forms";
        public string SVGSMSImageSource => App.Current.SelectedTheme == AppTheme.Light ? 
            "resource://Lanrovo.Mobile.Forms.Images.phone-1.svg?assembly=Lanrovo.Mobile.Forms" :
            "resource://Lanrovo.Mobile.Forms.Images.phone-2.svg?assembly=Lanrovo.Mobile.Forms";

        public string TopMessage => "Enter your two-factor authentication code";
        public string HtmlMessage => MobileApp.Instance.Settings.MFAPhoneSMSHtmlText;

        public string DetailsMessage
        {
            get
            {
                return _mfaCodeProvider == MfaCodeProvider.Email
                    ? "A 6 digit code has been sent to your email at " + _maskedEmailAddress
                    : "A 6 digit code has been sent to your device ending in " + _maskedPhoneNumber;
            }
        }

        public string EmailSelectionText => "Send an authentication code to " + _maskedEmailAddress;
        /// <summary>
        /// The phone is read from the account on every access, while the masked number comes from
        /// the last SetupPhoneNumber run. SetupPhoneNumber raises this property so the two stay in
        /// step after a phone update.
        /// </summary>
        public string SMS_SelectionText => 
            !string.IsNullOrEmpty(Account.Instance.Customer.Phone) ? "Send an authentication code to " + _maskedPhoneNumber : "Set up your phone number as an authentication method.";

        public string SMS_OptBackInText => MobileApp.Instance.Settings.SMSOptBackInText;
        /// <summary>
        /// True only when SMS is the method and settings provide a non-empty opt-back-in text.
        /// </summary>
        public bool ShowSMS_OptBackInText => _mfaCodeProvider == MfaCodeProvider.Sms && !string.IsNullOrEmpty(SMS_OptBackInText);

        public string RememberDeviceText => "Remember this device.";

        public string CodeNotReceivedText => "Didn’t Receive the Code?";
        public string ResentCTA_Text => "Resend the Verification Code";

        public string Button_Text
        {
            get => _button_Text;
            set => SetProperty(ref _button_Text, value);
        }

        public string ChangeMethodText => "Use a Different Authentication Method";

        /// <summary>
        /// Starts true, so the device ID and name are sent with the request unless the user clears
        /// the option.
        /// </summary>
        private bool _rememberDevice = true;
        public bool RememberDevice
        {
            get => _rememberDevice;
            set
            {
                _rememberDevice = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Holds every field checked by AreAllFieldsValid. The constructor adds only the
        /// verification code.
        /// </summary>
        private readonly List<ValidatableObject<string>> _validatableObjects = new List<ValidatableObject<string>>();

        public IReadOnlyList<ValidatableObject<string>> ValidatableObjects => _validatableObjects;

        ValidatableObject<string> _verificationCode1 = new ValidatableObject<string>();
        public ValidatableObject<string> VerificationCode => _verificationCode1;

        /// <summary>
        /// The method picker shows only while no method is selected and SMS is enabled. With SMS
        /// off, Initialize selects email instead.
        /// </summary>
        public bool ShowVerifyMethodSelection => !VerifyMethodSelected && MobileApp.Instance.Settings.EnableMFA_SMS;

        public bool ShowChangeVerificationMethod => MobileApp.Instance.Settings.EnableMFA_SMS;

        /// <summary>
        /// DetailsMessage and ShowSMS_OptBackInText read _mfaCodeProvider, which raises no notice
        /// of its own. Setting the provider before this property lets the notices raised here carry
        /// the current wording.
        /// </summary>
        public bool VerifyMethodSelected
        {
            get => _verifyMethodSelected;
            set
            {
                SetProperty(ref _verifyMethodSelected, value);

                RaisePropertyChanged("DetailsMessage");
                RaisePropertyChanged("ShowSMS_OptBackInText");
                RaisePropertyChanged("ShowVerifyMethodSelection");
            }
        }

        /// <summary>
        /// Stays in effect when Prepare gets no parameters. In this mode, leaving unverified signs
        /// the user out.
        /// </summary>
        private MFAVerifyMode _verifyMode = MFAVerifyMode.DeviceOnlyVerify;
        #endregion

        #region Constructors
        public MFAVerifyViewModel(ILifetimeScope scope) : base(scope)
        {
            Title = "";

            MFAVerifyCommand = SetupAsyncCommand(MFAVerifyHandler);
            MFASendEmailCommand = SetupAsyncCommand<bool>(MFASendEmailHandler);
            EmailSelectedCommand = SetupAsyncCommand(EmailSelectedHandler, false);
            SMSSelectedCommand = SetupAsyncCommand(SMSSelectedHandler, false);
            ChangeMethodCommand = SetupCommand(ChangeMethodHandler, false);
            ResendCodeCommand = SetupAsyncCommand(ResendCodeHandler, false);

            // Opens the privacy policy in the in-app about page when the tapped link and the
            // configured privacy URL contain one another in either direction. Any other link goes
            // to the general Navigate(url).
            LinkTappedCommand = SetupAsyncCommand<string>(async (string url) =>
            {
                if (MobileApp.Instance.Settings.PrivacyPolicyUrl.Contains(url) || url.Contains(MobileApp.Instance.Settings.PrivacyPolicyUrl))
                    await Navigate<AboutDetailViewModel, AboutDetailViewModel.Parameters>(
                        new AboutDetailViewModel.Parameters() { AboutUrl = MobileApp.Instance.Settings.PrivacyPolicyUrl, AboutTitle = "Privacy Policy" },
                        true
                    );
                else
                    await Navigate(url);
            });

            // Subscribes to a static event, so the handler must be removed in Stop. Otherwise the
            // event keeps this instance reachable and it keeps reacting to later phone updates.
            MFASMSSetupViewModel.PhoneNumberUpdated += OnPhoneNumberUpdated;

            // Starts as an empty string; AreAllFieldsValid treats empty and null alike as blank.
            VerificationCode.Value = string.Empty;

            _validatableObjects.Add(VerificationCode);

            // The guard means MaskedEmail is called only on a non-blank address.
            if (!string.IsNullOrWhiteSpace(Account.Instance.Customer.Email))
                _maskedEmailAddress = Account.Instance.Customer.Email.MaskedEmail();

            SetupPhoneNumber();
        }
        #endregion

        #region Setup Phone Number
        /// <summary>
        /// Recomputes the phone flag and masked number from the account, then notifies the SMS
        /// selection text. Runs once in the constructor and again after each phone update.
        /// </summary>
        private void SetupPhoneNumber()
        {
            _hasPhoneOnFile = !string.IsNullOrWhiteSpace(Account.Instance.Customer.Phone);

            if (_hasPhoneOnFile)
                _maskedPhoneNumber = MaskPhoneNbr(Account.Instance.Customer.Phone);

            RaisePropertyChanged(nameof(SMS_SelectionText));
        }

        /// <summary>
        /// Once the SMS setup page reports a new phone, switches to SMS and executes the SMS
        /// command. That command now finds a phone on file and sends a code instead of reopening
        /// setup.
        /// </summary>
        private void OnPhoneNumberUpdated(object sender, EventArgs e)
        {
            SetupPhoneNumber();
            if (!string.IsNullOrEmpty(Account.Instance.Customer.Phone))
            {
                VerifyMethodSelected = true;
                _mfaCodeProvider = MfaCodeProvider.Sms;
                SMSSelectedCommand.Execute(null);
            }
        }
        #endregion

        #region Overrides
        public override async Task Initialize()
        {
            // With SMS disabled there is no picker to choose from, so email is selected and a code
            // is sent as soon as the page initializes.
            if(!MobileApp.Instance.Settings.EnableMFA_SMS)
                await EmailSelectedHandler();
        }

        public override void Prepare(Parameters parameter)
        {
            // A null parameter leaves the mode at DeviceOnlyVerify, Button_Text unset and both
            // callbacks null.
            if (parameter != null)
            {
                _verifyMode = parameter.verifyMode;
                switch (_verifyMode)
                {
                    case MFAVerifyMode.DuringEnrollment:
                        Button_Text = "Verify and Enable 2FA";
                        break;
                    case MFAVerifyMode.DeviceOnlyVerify:
                        Button_Text = "Verify Device";
                        break;
                    case MFAVerifyMode.AccountInfoChange:
                        Button_Text = "Verify 2FA";
                        break;
                    // Any mode not listed falls back to the device-verify label.
                    default:
                        Button_Text = "Verify Device";
                        break;
                }

                RequestedBy = parameter.RequestedBy;
                RequestedByParameters = parameter.RequestedByParameters;

                _completionHandler = parameter.CompletionHandler;
                _cancelHandler = parameter.CancelHandler;
            }

        }

        /// <summary>
        /// The try/catch keeps exceptions from the unenroll call or the cancel callback from
        /// escaping this async void override; they are logged instead.
        /// </summary>
        public override async void Stop()
        {
            try
            {
                base.Stop();

                MFASMSSetupViewModel.PhoneNumberUpdated -= OnPhoneNumberUpdated;

                if (!_verified)
                {
                    if (_verifyMode == MFAVerifyMode.DeviceOnlyVerify)
                    {
                        Account.Instance.Logout();
                        ShowPopToast("Unable to verify security code. You have been signed out.", 2000);
                    }
                    else if (_verifyMode == MFAVerifyMode.DuringEnrollment)
                    {

                        // In enrollment mode the unenroll call runs only while the user is still
                        // logged in. The sign-out and toast follow either way.
                        if (Account.Instance.IsLoggedIn)
                            await Account.Instance.UnenrollMFA(Account.Instance.Customer.Id);

                        Account.Instance.Logout();
                        ShowPopToast("Unable to verify security code. You have been signed out.", 2000);
                    }
                    else
                        ShowPopToast("Unable to verify security code.", 2000);

                    // Runs after the toast in every unverified mode, including AccountInfoChange,
                    // which does no sign-out.
                    if (_cancelHandler != null)
                        await _cancelHandler();
                }
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
        }
        #endregion

        #region Command Handlers
        public ICommand LinkTappedCommand { get; protected set; }
        #endregion

        #region Commands
        public ICommand MFAVerifyCommand { get; protected set; }
        /// <summary>
        /// When the code is blank, only the field error appears and no request is made. A response
        /// with null Data shows nothing, and an exception is only logged.
        /// </summary>
        private async Task MFAVerifyHandler()
        {
            if (AreAllFieldsValid())
            {
                try
                {
                    DeviceVerificationRequest request = new DeviceVerificationRequest();
                    request.CustomerId = Account.Instance.Customer.Id;
                    request.Code = VerificationCode.Value;
                    request.RememberDevice = RememberDevice;
                    request.Provider = _mfaCodeProvider;
                    // Device ID and name are attached only when the device is to be remembered.
                    if (RememberDevice)
                    {
                        request.DeviceId = MobileApp.Instance.DeviceId;
                        request.DeviceName = DeviceInfo.Name;
                    }

                    // Reset before the call so that a thrown request still leaves the page counted
                    // as unverified.
                    _verified = false;
                    var verifyResponse = await new CustomerClient().VerifyCode(request);

                    if (verifyResponse.Data != null)
                    {
                        switch (verifyResponse.Data.MFACodeVerificationResponse)
                        {
                            // Success has three exits, checked in order: a requesting page comes
                            // first, then a completion callback, then a plain close. The plain
                            // close first opens the confirmation page when the device is
                            // remembered. Only the first and third exits refresh sign-in.
                            case MFACodeVerificationReponse.Success:
                                _verified = true;
                                Account.Instance.MFA_Verified = _verified;
                                if (RequestedBy != MustBeLoggedInPages.None)
                                {
                                    await RefreshSignIn();
                                    await DismissModalThenGoToRequestedBy();
                                }
                                else if (_completionHandler != null)
                                {
                                    await Close();
                                    await _completionHandler();
                                }
                                else
                                {
                                    await RefreshSignIn();
                                    if (RememberDevice)
                                    {
                                        await Navigate<MFAConfirmationViewModel>(true);
                                    }
                                    await Close();
                                }
                                break;
                            case MFACodeVerificationReponse.InvalidCode:
                                // The remaining attempt count is taken from the server response.
                                ShowAlert("", $"The authentication code entered is invalid. Please try again. You have {verifyResponse.Data.InvalideCodeAttemptsLeft} more attempt(s) before your account gets locked out.", "Okay");
                                break;
                            case MFACodeVerificationReponse.ChallengeExpired:
                                ShowAlert("", "The authentication code has expired. Resend the verification email to receive a new code.", "Resend the Verification Email");
                                // Passing false requests a new code by the chosen method without
                                // the sent toast; a failure still shows the error alert.
                                if (_mfaCodeProvider == MfaCodeProvider.Email)
                                    await MFASendEmailHandler(false);
                                else
                                    await MFASendSMSHandler(false);
                                break;
                            case MFACodeVerificationReponse.ExceededMaxRetries:
                                ShowAlert("", $"Your account has been locked out for {verifyResponse.Data.AccountLockoutDuration} minutes due to multiple failed login attempts.", "Okay");
                                break;
                            // An unknown response code is logged only; the user sees no message.
                            default:
                                MobileApp.Instance.LogException(new Exception("Unknown MFAVerify response code"));
                                break;
                        }
                    }

                }
                catch (Exception ex)
                {
                    MobileApp.Instance.LogException(ex);
                }
            }
        }

        public ICommand MFASendEmailCommand { get; protected set; }
        /// <summary>
        /// Requests an email code through SendCodeV2, with the provider cast to int. A null
        /// response, a null Data or a false Data all show the send error, and so does any
        /// exception. The sent toast appears only when isResend is true.
        /// </summary>
        private async Task MFASendEmailHandler(bool isResend)
        {
            try
            {
                var verificationResponse = await new CustomerClient().SendCodeV2(Account.Instance.Customer.Id, (int)MfaCodeProvider.Email);
                if (verificationResponse?.Data == null || verificationResponse.Data == false)
                {
                    ShowAlert("Send Error", "There was a problem sending you a verification code. Please try again.", "OK");
                }
                else
                {
                    if (isResend)
                        ShowPopToast("Email has been sent.", 2000);
                }
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
                ShowAlert("Send Error", "There was a problem sending you a verification code. Please try again.", "OK");
            }
        }

        public ICommand EmailSelectedCommand { get; protected set; }
        /// <summary>
        /// Sets email as the method, hides the picker through VerifyMethodSelected and sends a code
        /// with the sent toast.
        /// </summary>
        private async Task EmailSelectedHandler()
        {
            _mfaCodeProvider = MfaCodeProvider.Email;
            VerifyMethodSelected = true;
            await MFASendEmailHandler(true);
        }

        public ICommand SMSSelectedCommand { get; protected set; }

        /// <summary>
        /// With no phone on file, opens the SMS setup page, pushed within the current modal stack
        /// when already modal and as a new modal otherwise; OnPhoneNumberUpdated re-runs this
        /// command afterwards. With a phone on file, selects SMS and sends a code.
        /// </summary>
        private async Task SMSSelectedHandler()
        {
            if (string.IsNullOrEmpty(Account.Instance.Customer.Phone))
            {
                if (InModalNavigation)
                    await Navigate<MFASMSSetupViewModel>(true);
                else
                    await NavigateModal<MFASMSSetupViewModel>(true);
            }
            else
            {
                _mfaCodeProvider = MfaCodeProvider.Sms;
                VerifyMethodSelected = true;
                await MFASendSMSHandler(true);
            }
        }

        public ICommand MFAResendSMSCommand { get; protected set; }
        /// <summary>
        /// Follows the same steps as MFASendEmailHandler, but with the Sms provider and a
        /// text-message toast.
        /// </summary>
        private async Task MFASendSMSHandler(bool isResend)
        {
            try
            {
                var verificationResponse = await new CustomerClient().SendCodeV2(Account.Instance.Customer.Id, (int)MfaCodeProvider.Sms);
                if (verificationResponse?.Data == null || verificationResponse.Data == false)
                {
                    ShowAlert("Send Error", "There was a problem sending you a verification code. Please try again.", "OK");
                }
                else
                {
                    if (isResend)
                        ShowPopToast("MFA Text message has been sent to your phone.", 2000);
                }
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
                ShowAlert("Send Error", "There was a problem sending you a verification code. Please try again.", "OK");
            }
        }

        public ICommand ChangeMethodCommand { get; private set; }
        /// <summary>
        /// Shows the method picker again, and RaiseAllPropertiesChanged refreshes every binding in
        /// one step.
        /// </summary>
        private void ChangeMethodHandler()
        {
            VerifyMethodSelected = false;
            RaiseAllPropertiesChanged();
        }

        public ICommand ResendCodeCommand { get; private set; }
        private async Task ResendCodeHandler()
        {
            // Any provider other than Email, including the unselected default, resends by SMS.
            if (_mfaCodeProvider == MfaCodeProvider.Email)
                await MFASendEmailHandler(true);
            else
                await MFASendSMSHandler(true);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Clears all earlier errors first, so a corrected entry does not keep an old message. It
        /// then adds an error when the code is null or empty, and returns true only if no item is
        /// invalid. For example, an empty value returns false with "Verification Code is Blank".
        /// </summary>
        private bool AreAllFieldsValid()
        {
            foreach (var item in _validatableObjects)
            {
                item.ClearErrors();
            }

            if (string.IsNullOrEmpty(VerificationCode.Value))
            {
                VerificationCode.AddError("Verification Code is Blank");
            }
            bool areValid = _validatableObjects.Where(x => !x.IsValid).ToList().Count == 0;
            return areValid;
        }

        /// <summary>
        /// Clearing ShouldRefreshSignIn before the silent login means a second successful
        /// verification does not log in again. The login-state event is then raised with whatever
        /// IsLoggedIn the login left.
        /// </summary>
        private async Task RefreshSignIn()
        {
            if (Account.Instance.ShouldRefreshSignIn)
            {
                Account.Instance.ShouldRefreshSignIn = false;
                await Account.Instance.LoginSilentlyAsync();
                Account.Instance.InvokeLoginStateChanged(this, Account.Instance.IsLoggedIn);
            }
        }

        /// <summary>
        /// Prefixes "****-" to whatever Last4 returns for the given number.
        /// </summary>
        private string MaskPhoneNbr(string phoneNbr)
        {
            return "****-" + phoneNbr.Last4();
        }
        #endregion

        #region Parameters

        /// <summary>
        /// Passed to Prepare. Callbacks left unset are skipped, and RequestedBy equal to None sends
        /// success to the callback or close path.
        /// </summary>
        public class Parameters
        {
            public MFAVerifyMode verifyMode { get; set; }
            public MustBeLoggedInPages RequestedBy { get; set; }
            public Dictionary<string, string> RequestedByParameters { get; set; }

            public Func<Task> CompletionHandler { get; set; }
            public Func<Task> CancelHandler { get; set; }
        }

        #endregion
    }
}
