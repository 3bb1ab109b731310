/*
 * Runs the sign-in screen. It checks the email and password, then signs in through
 * Account.Instance with either the typed password or a biometric prompt, which can fill the
 * password from saved credentials. After that it sends the user on to the next page. Prepare
 * copies the navigation parameter into the login mode, the requesting page and the description.
 * Initialize must run after it, because it reads SelectedLoginMode to decide whether to show the
 * biometric prompt straight away. Both sign-in paths handle results the same way: success clears
 * the stored error, an unverified device leads to MFA enrollment or device verification, and bad
 * credentials show an alert.
 */
using Autofac;
using Lanrovo.Mobile.Forms.Enums;
using Lanrovo.Mobile.Forms.Messages;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.Validation;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using FFImageLoading.Forms;
using Plugin.Fingerprint.Abstractions;
using Rg.Plugins.Popup.Pages;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class SignInViewModel : TalvabexViewModel<SignInViewModel.Parameter>
    {
        #region Fields & Properties

        /// <summary>
        /// Only SignInHandler uses this, to hide the keyboard before it checks the fields.
        /// </summary>
        ITalvabexKeyboardService _keyboardService;
        /// <summary>
        /// The email and password objects are never replaced; bindings and handlers only change
        /// their Value and their error lists, as at the saved-password fill in
        /// EvaluateBiometricHandler.
        /// </summary>
        private ValidatableObject<string> _emailAddress = new ValidatableObject<string>();
        private ValidatableObject<string> _password = new ValidatableObject<string>();
        /// <summary>
        /// EvaluateBiometricHandler uses the result of AuthenticateAsync to choose between signing
        /// in and handling the status.
        /// </summary>
        private IFingerprint _fingerprint;
        private bool _shouldShowFingerPrintCheckBox;
        /// <summary>
        /// When true, SignInHandler stops requiring a password and hands sign-in to the biometric
        /// command.
        /// </summary>
        private bool _useFingerPrintSignIn;
        private bool _shouldShowFingerPrintSignInBox;
        private string _signInFingerPrintMessage;
        private string _setupFingerprintMessage;
        private string _signInDescription = string.Empty;

        public ValidatableObject<string> EmailAddress
        {
            get => _emailAddress;
        }

        public ValidatableObject<string> Password
        {
            get => _password;
        }

        public string SignInDescription
        {
            get => _signInDescription;
            // Also raises ShouldShowSignInDescription, because that value is computed from this
            // one and has no notification of its own.
            protected set
            {
                _signInDescription = value;
                RaisePropertyChanged(nameof(SignInDescription));
                RaisePropertyChanged(nameof(ShouldShowSignInDescription));
            }
        }

        /// <summary>
        /// Text made only of whitespace counts as empty, so a description of "  " keeps the label
        /// hidden.
        /// </summary>
        public bool ShouldShowSignInDescription => !string.IsNullOrWhiteSpace(this.SignInDescription);

        public bool ShouldShowFingerPrintCheckBox
        {
            get => _shouldShowFingerPrintCheckBox;
            protected set
            {
                _shouldShowFingerPrintCheckBox = value;
                RaisePropertyChanged(nameof(ShouldShowFingerPrintCheckBox));
            }
        }

        public bool UseFingerPrintSignIn
        {
            get => _useFingerPrintSignIn;
            // Also sets the fingerprint sign-in box to the same value, so the two change together;
            // Initialize can later override the box on its own.
            set
            {
                _useFingerPrintSignIn = value;
                ShouldShowFingerPrintSignInBox = value;
                RaisePropertyChanged(nameof(UseFingerPrintSignIn));
            }
        }

        public LoginMode SelectedLoginMode
        {
            get => this._selectedLoginMode;
            // ShowLogin is raised here because it is computed from this value. Switching back to
            // Input after a cancelled biometric prompt is what shows the password form again.
            set
            {
                this._selectedLoginMode = value;
                RaisePropertyChanged(nameof(SelectedLoginMode));
                RaisePropertyChanged(nameof(ShowLogin));
            }
        }
        /// <summary>
        /// Starts as Input, the first enum value, so the password form is shown when no parameter
        /// sets a mode.
        /// </summary>
        LoginMode _selectedLoginMode;


        public bool ShowLogin => SelectedLoginMode == LoginMode.Input;

        public bool ShouldShowFingerPrintSignInBox
        {
            get => this._shouldShowFingerPrintSignInBox;
            set
            {
                this._shouldShowFingerPrintSignInBox = value;
                RaisePropertyChanged(nameof(ShouldShowFingerPrintSignInBox));
            }
        }

        public string SignInFingerPrintMessage
        {
            get => _signInFingerPrintMessage;
            set
            {
                _signInFingerPrintMessage = value;
                RaisePropertyChanged(nameof(SignInFingerPrintMessage));
            }
        }

        public string SetupFingerprintMessage
        {
            get => _setupFingerprintMessage;
            set
            {
                _setupFingerprintMessage = value;
                RaisePropertyChanged(nameof(SetupFingerprintMessage));
            }
        }
        #endregion

        /// <summary>
        /// All five commands use the view-model coordinator scope. Sign-in, register and biometric
        /// evaluation use the async setup; forgot-password and guest checkout use the synchronous
        /// one.
        /// </summary>
        public SignInViewModel(ILifetimeScope scope, IFingerprint fingerprint, ITalvabexKeyboardService talvabexKeyboardService) : base(scope)
        {
            Title = "Sign In";

            _fingerprint = fingerprint;
            _keyboardService = talvabexKeyboardService;

            this.SignInCommand = SetupAsyncCommand(this.SignInHandler
               , commandCoordinatorScope: CommandCoordinatorScope.ViewModel);
            this.ShowForgotPasswordCommand = SetupCommand(this.ShowForgotPasswordHandler
                            , commandCoordinatorScope: CommandCoordinatorScope.ViewModel);
            this.ShowRegisterUserCommand = SetupAsyncCommand(this.ShowRegisterUserHandler
               , commandCoordinatorScope: CommandCoordinatorScope.ViewModel);
            this.EvaluateBiometricCommand = SetupAsyncCommand(this.EvaluateBiometricHandler
                , commandCoordinatorScope: CommandCoordinatorScope.ViewModel);
            this.GuestCheckoutCommand = SetupCommand(this.GuestCheckCheckoutHandler
                            , commandCoordinatorScope: CommandCoordinatorScope.ViewModel);


            AutoTrackTealiumPageView = true;
        }

        public override void Prepare(Parameter parameter)
        {
            // A null parameter keeps the defaults: Input mode and an empty description.
            if (parameter != null)
            {
                this.SelectedLoginMode = parameter.InputMode;
                this.RequestedBy = parameter.RequestedBy;
                this.RequestedByParameters = parameter.RequestedByParameters;
                this.SignInDescription = parameter.SignInDescription;
            }
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            Title = "Sign In";

            // Track Screen View
            Analytics.MeasureScreen(AnalyticsScreenNames.Login);

            this.SignInFingerPrintMessage = $"Sign in with {Account.Instance.AuthType}";
            this.SetupFingerprintMessage = $"Scan a registered {Account.Instance.AuthTypeScanCaption}.";

            // Saved credentials only fill in the email here; EvaluateBiometricHandler loads the
            // password later, when it is needed. This block runs before the biometric block, so
            // the email is already set if that block signs in at once.
            bool hasStoredCredentials = await Account.Instance.GetHasSavedCredentials();
            if (hasStoredCredentials)
            {
                Credentials credentials = await Account.Instance.LoadCredentials();
                this.EmailAddress.Value = credentials.UserName;
                // Restores the stored biometric choice. Through the UseFingerPrintSignIn setter
                // this also sets whether the sign-in box is visible.
                this.UseFingerPrintSignIn = Settings.UseBiometrics;
            }

            try
            {
                //If we are required to choose touch signin due to session timeout, enable fingerprint faster;
                if (this.SelectedLoginMode == LoginMode.TouchSignIn && Account.Instance.IsBiometricsEnabled)
                {
                    // Shows both biometric controls, forces biometric mode and prompts straight
                    // away. Initialize waits for that attempt to finish because the handler is
                    // awaited.
                    this.ShouldShowFingerPrintCheckBox = true;
                    this.ShouldShowFingerPrintSignInBox = true;
                    this.UseFingerPrintSignIn = true;

                    await this.EvaluateBiometricHandler();
                }
                else
                {
                    // The box is hidden here even if the stored choice turned it on above.
                    // UseFingerPrintSignIn keeps that choice, so SignInHandler still sends sign-in
                    // to biometrics.
                    this.ShouldShowFingerPrintCheckBox = Account.Instance.IsBiometricsEnabled;
                    this.ShouldShowFingerPrintSignInBox = false;
                }
            }
            catch(Exception e)
            {
                // Any exception that escapes the block, including from the immediate biometric
                // prompt, is reported and the biometric checkbox is hidden.
                Analytics.ReportException(e);
                this.ShouldShowFingerPrintCheckBox = false;
            }
        }

        #region SignIn

        public ICommand SignInCommand { get; protected set; }

        /// <summary>
        /// Hides the keyboard and checks the fields. It then either hands off to the biometric
        /// command or signs in with the typed password.
        /// </summary>
        protected async Task SignInHandler()
        {
            //Dismisskeyboard will dismiss the entry used by this viewmodel
            if (Device.RuntimePlatform == Device.iOS)
                await this._keyboardService.HideKeyboard(500);
            else
                await this._keyboardService.HideKeyboard(0);

            // Validation
            this.EmailAddress.ClearErrors();
            // Errors are cleared before each check, so messages from an earlier tap do not stay on
            // screen.
            if (string.IsNullOrEmpty(this.EmailAddress.Value))
            {
                this.EmailAddress.AddError("Must enter email address to sign in.");
            }

            this.Password.ClearErrors();
            // add conditional so password is not required if fingerprint is selected
            if (string.IsNullOrEmpty(this.Password.Value) && !this.UseFingerPrintSignIn)
            {
                this.Password.AddError("Must enter password to sign in.");
            }

            // Both fields were checked before this test, so one tap shows every missing-field
            // message together.
            if (this.EmailAddress.IsValid && this.Password.IsValid)
            {
                if (UseFingerPrintSignIn)//Password can be blank if its a fingerprint sign in if credentials are stored.
                {
                    // The biometric command is executed, not awaited, so this handler returns
                    // without waiting for the prompt or its sign-in.
                    this.EvaluateBiometricCommand.Execute(null);
                }
                else
                {
                    try
                    {
                        this.IsBusy = true;
                        this.ShowProgress();

                        // Email and password are trimmed, and this call is told not to save
                        // credentials.
                        await Account.Instance.LoginAsync(this.EmailAddress.Value.Trim(), this.Password.Value.Trim(), useFingerPrintSignIn: this.UseFingerPrintSignIn, callAPI: true, saveCredentials: false);
                        // A successful sign-in clears any error left by an earlier failed attempt.
                        this.SetViewModelException(null, string.Empty, string.Empty);

                        // Inside a modal stack the screen closes and returns to the page that
                        // needed sign-in; otherwise the MFA check picks the next page. The finally
                        // block still runs after this return.
                        if (this.ModalNavigationExists)
                        {
                            await this.CloseThenGoToRequestedBy();
                            return;
                        }
                        else
                        {
                            await this.CheckForMFAAfterSignIn();
                        }
                    }
                    catch (RestUnauthorizedDeviceException) //MFA
                    {
                        // If there is no customer, no branch runs and the user stays on this
                        // screen with no message.
                        var customer = Account.Instance.Customer;
                        if (customer != null)
                        {
                            // Enrollment is checked before verification, so a customer who is not
                            // enrolled goes to enrollment even when verification is also flagged.
                            if (!customer.MFAEnrolled) //Registration
                            {
                                await this.Navigate<MFAEnrollmentViewModel>(true);
                                await this.CloseForcefully();
                                return;
                            }
                            else
                            if (customer.MFADeviceVerificationRequired) //Verify
                            {
                                var verifyParams = new MFAVerifyViewModel.Parameters()
                                {
                                    verifyMode = MFAVerifyMode.DeviceOnlyVerify
                                };
                                // Verification opens as a modal in device-only mode, and this
                                // screen is then closed forcefully.
                                await this.NavigateModal<MFAVerifyViewModel, MFAVerifyViewModel.Parameters>(verifyParams, true);
                                await this.CloseForcefully();
                                return;
                            }
                            else
                            {
                                // The customer is enrolled and needs no verification, so the user
                                // goes on to the requesting page.
                                await this.CloseThenGoToRequestedBy();
                            }
                        }
                    }
                    catch (RestAuthException authEx)
                    {
                        //Invalid Password message
                        var title = "Error Signing In";
                        // Every auth failure gets the same text, which does not say which field
                        // was wrong.
                        var message = "Invalid user name or password.";
                        var cancel = "OK";
                        this.SetViewModelException(authEx, title, message);
                        this.ShowAlert(title, message, cancel);
                    }
                    catch (AccountLockedOutException lockOutException)
                    {
                        // Account Locked Out, Do not retry to log in
                        var title = "Error Signing In";
                        // Unlike the generic invalid-credentials text, the lock-out message comes
                        // from the exception itself.
                        var message = lockOutException.ErrorMessage;
                        var cancel = "OK";
                        this.SetViewModelException(lockOutException, title, lockOutException.ErrorMessage);
                        this.ShowAlert(title, message, cancel);
                    }
                    catch (Exception e)
                    {
                        // Any other failure goes to the shared HandleException with this title.
                        this.HandleException(e, "Error Signing In");
                    }
                    finally
                    {
                        // Runs on every exit from the try, including the early returns, so busy
                        // state and the progress indicator are always turned off.
                        this.IsBusy = false;
                        this.DismissProgress();
                    }
                }
            }
        }
        #endregion

        #region Forgot Password

        public ICommand ShowForgotPasswordCommand { get; protected set; }

        protected void ShowForgotPasswordHandler()
        {
            // The email may be null or empty if nothing was typed; the forgot-password screen gets
            // it as it is.
            var param = new ForgotPasswordViewModel.Parameters()
            {
                EmailAddress = this.EmailAddress.Value
            };

            //Copy email address before navigation
            this.Navigate<ForgotPasswordViewModel, ForgotPasswordViewModel.Parameters>(param, true);
        }

        #endregion

        #region Guest Check

        public ICommand GuestCheckoutCommand { get; protected set; }

        /// <summary>
        /// Goes on without signing in: clears the stored error and goes straight to the page that
        /// asked for sign-in.
        /// </summary>
        protected async void GuestCheckCheckoutHandler()
        {
            this.SetViewModelException(null, string.Empty, string.Empty); //Clear Error

            await this.CloseThenGoToRequestedBy();
        }
        #endregion

        #region Register

        public ICommand ShowRegisterUserCommand { get; protected set; }

        protected async Task ShowRegisterUserHandler()
        {
            // RequestedBy is passed on so the registration flow knows which page asked for
            // sign-in. This screen closes only after the navigation completes.
            var registerParams = new RegisterViewModel.Parameters()
            {
                RequestedBy = this.RequestedBy
            };
            await this.Navigate<RegisterViewModel, RegisterViewModel.Parameters>(registerParams, true);
            await this.Close();
        }

        #endregion


        #region Biometrics

        public ICommand EvaluateBiometricCommand { get; protected set; }
        protected async Task EvaluateBiometricHandler()
        {
            // Stops before any prompt if there is neither a typed password nor saved credentials;
            // TouchID_UIValid has already put the error on the password field.
            if (await this.TouchID_UIValid())
            {
                var requestTitle = $"Verify with {Account.Instance.AuthType}";
                var requestMsg = $"Sign into your account using {Account.Instance.AuthType}.";
                var reason = new AuthenticationRequestConfiguration(requestTitle, requestMsg);

                // Shows the platform prompt, using a title and message built from the account's
                // auth type.
                var result = await _fingerprint.AuthenticateAsync(reason);

                if (result.Authenticated)
                {
                    try
                    {
                        // A typed password takes priority. Saved credentials fill the field only
                        // when it is empty, and they are written through the field so the bound
                        // value updates too.
                        if(string.IsNullOrEmpty(this.Password.Value))
                            if (await Account.Instance.GetHasSavedCredentials())
                            {
                                Credentials creds = await Account.Instance.LoadCredentials();
                                this._password.Value = creds.Password;
                            }

                        this.IsBusy = true;

                        // Same login call as the password path, but marked as biometric; only
                        // IsBusy is set here, and no progress indicator is shown.
                        await Account.Instance.LoginAsync(this.EmailAddress.Value.Trim(), this.Password.Value.Trim(), useFingerPrintSignIn: true, callAPI: true, saveCredentials: false);

                        this.SetViewModelException(null, string.Empty, string.Empty);

                        // Unlike SignInHandler, a successful sign-in here always goes to the MFA
                        // check, with no close-and-return branch for modals.
                        await this.CheckForMFAAfterSignIn();

                        return;
                    }
                    catch (RestUnauthorizedDeviceException) //MFA
                    {
                        // An unverified device goes where the password sign-in sends it:
                        // enrollment, device verification, or plain return.
                        var customer = Account.Instance.Customer;
                        // A null customer matches none of the branches, and the handler just
                        // returns.
                        if (customer != null && !customer.MFAEnrolled)
                        {
                            await this.Navigate<MFAEnrollmentViewModel>(true);
                            await this.CloseForcefully();
                        }
                        else if (customer != null && customer.MFADeviceVerificationRequired)
                        {
                            var verifyParams = new MFAVerifyViewModel.Parameters()
                            {
                                verifyMode = MFAVerifyMode.DeviceOnlyVerify
                            };
                            await this.NavigateModal<MFAVerifyViewModel, MFAVerifyViewModel.Parameters>(verifyParams, true);
                            await this.CloseForcefully();
                        }
                        else if (customer != null)
                        {
                            await this.CloseThenGoToRequestedBy();
                        }

                        return;
                    }
                    catch (RestAuthException authEx)
                    {
                        //Invalid Password message

                        var title = "Error Signing In";
                        var message = "Invalid user name or password.";
                        var cancel = "OK";

                        this.SetViewModelException(authEx, title, message);
                        this.ShowAlert(title, message, cancel);

                        return;
                    }
                    catch (Exception e)
                    {
                        // This path has no separate lock-out case, so a lock-out exception ends up
                        // in this general handler.
                        this.HandleException(e, "Error Signing In");
                        return;
                    }
                    finally
                    {
                        // Clears busy state on every exit from the try, including each return.
                        this.IsBusy = false;
                    }
                }

                // Reached only when authentication did not succeed, because every authenticated
                // path returns above.
                Tracer.TraceDebug(nameof(SignInViewModel), $"Touch ID result status {result.Status}");

                switch (result.Status)
                {
                    case FingerprintAuthenticationResultStatus.Failed:
                        // A Failed status whose message is exactly "Cancel" is treated as a cancel
                        // and returns to the password form; any other failure message is shown to
                        // the user.
                        if (result.ErrorMessage.Equals("Cancel"))
                        {
                            SelectedLoginMode = LoginMode.Input;
                        }
                        else
                        {
                            ShowAlert($"{Account.Instance.AuthType} Authentication Failed", result.ErrorMessage, "OK");

                            // Clear error so as not to store any error message
                            SetViewModelException(null, string.Empty, string.Empty);
                        }
                            return;
                    case FingerprintAuthenticationResultStatus.Canceled:
                        SelectedLoginMode = LoginMode.Input;
                        return;

                    // Any other status ends quietly and leaves the current mode unchanged.
                    default: return;
                }
            }
        }

        /// <summary>
        /// Returns false only when the password is empty and there are no saved credentials to fill
        /// it. The password error is cleared first, so a passing check leaves no old message.
        /// </summary>
        private async Task<bool> TouchID_UIValid()
        {
            //Clear Errors
            this.Password.ClearErrors();

            if (string.IsNullOrEmpty(this.Password.Value))
            {
                if (!await Account.Instance.GetHasSavedCredentials())
                {
                    this.Password.AddError("Must enter password to sign in.");
                    return false;
                }
            }

            return true;
        }

        private string MaskEmailAddress(string emailAddress)
        {
            if (string.IsNullOrWhiteSpace(emailAddress))
            {
                return string.Empty;
            }

            var domainPart = emailAddress.Substring(emailAddress.LastIndexOf('.'));

            return $"{emailAddress.Substring(0, 4)}****{domainPart}";
        }
        #endregion


        #region nested Classes

        /// <summary>
        /// NOTE: DO NOT CHANGE THE ORDERING ON THIS UNLESS YOU UPDATE ANYWHERE THIS ENUM IS USED
        /// </summary>
        public enum LoginMode
        {
            /// <summary>
            /// Input is the zero value, so an unset mode means the password form.
            /// </summary>
            Input,
            /// <summary>
            /// In this mode, with biometrics enabled, Initialize prompts for biometrics straight
            /// away.
            /// </summary>
            TouchSignIn
        }

        public class Parameter
        {
            /// <summary>
            /// NOTE: DO NOT CHANGE THE ORDERING ON THIS UNLESS YOU UPDATE ANYWHERE THIS ENUM IS USED
            /// </summary>
            public LoginMode InputMode { get; set; }
            /// <summary>
            /// Prepare copies this into the view model's RequestedBy, which the close-and-return
            /// paths and the register screen use.
            /// </summary>
            public MustBeLoggedInPages RequestedBy { get; set; }
            public Dictionary<string, string> RequestedByParameters { get; set; }
            /// <summary>
            /// Defaults to empty, so the description label stays hidden unless a caller sets text.
            /// StartupViewModel queues a pending parameter with this same name after a forced
            /// sign-out.
            /// </summary>
            public string SignInDescription { get; set; } = string.Empty;
        }
        #endregion
    }
}
