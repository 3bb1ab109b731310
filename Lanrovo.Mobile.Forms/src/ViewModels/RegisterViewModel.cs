/*
 * Drives the registration screen: seven ValidatableObject fields bound to the form, a
 * policy-agreement flag, and commands that the constructor wires to private handlers. Submitting
 * runs AreAllFieldsValid. It clears every field's errors, checks each value through the shared
 * Validation.Validate routine and attaches messages, and any invalid fields are then reported
 * through the FailedValidation event. Only when all fields pass and the agreement box is checked
 * does the handler call Account.Instance.RegisterAsync, record analytics and Tealium events, open
 * the MFA step and close this page. The terms and privacy commands open the same detail view model
 * with different URLs and titles.
 */
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.Services.Teal;
using Lanrovo.Mobile.Forms.Validation;
using Lanrovo.Web.Umbraco.Mobile.ApiModels.Validators;
using Shiny;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class RegisterViewModel : TalvabexViewModel<RegisterViewModel.Parameters>
    {
        public class Parameters
        {
            public MustBeLoggedInPages RequestedBy { get; set; }
        }

        public event EventHandler<FailedValidationEventArgs> FailedValidation;

        /// <summary>
        /// Holds every field that AreAllFieldsValid clears and counts, and FailedValidation
        /// receives its invalid members in this list's order; a field left out of this list would
        /// be skipped by both.
        /// </summary>
        private List<ValidatableObject<string>> _validatableObjects = new List<ValidatableObject<string>>();
        public IReadOnlyList<ValidatableObject<string>> ValidatableObjects => _validatableObjects;

        private ValidatableObject<string> _firstName = new ValidatableObject<string>();
        public ValidatableObject<string> FirstName => _firstName;

        private ValidatableObject<string> _lastName = new ValidatableObject<string>();
        public ValidatableObject<string> LastName => _lastName;

        private ValidatableObject<string> _emailAddress = new ValidatableObject<string>();
        public ValidatableObject<string> EmailAddress => _emailAddress;

        private ValidatableObject<string> _confirmEmail = new ValidatableObject<string>();
        public ValidatableObject<string> ConfirmEmail => _confirmEmail;

        private ValidatableObject<string> _postalCode = new ValidatableObject<string>();
        public ValidatableObject<string> PostalCode => _postalCode;

        private ValidatableObject<string> _phoneNumber = new ValidatableObject<string>();
        public ValidatableObject<string> PhoneNumber => _phoneNumber;

        private ValidatableObject<string> _password = new ValidatableObject<string>();
        public ValidatableObject<string> Password => _password;

        /// <summary>
        /// Flipped by OnAgreeCheckedHandler. The setter raises PropertyChanged on every assignment,
        /// even when the value does not change.
        /// </summary>
        private bool _agreedToPolicies = false;
        public bool AgreedToPolicies {
            get => _agreedToPolicies;
            set
            {
                _agreedToPolicies = value;
                RaisePropertyChanged(nameof(AgreedToPolicies));
            }
        }

        private string _agreementLinksHtmlAdditionalBodyStyles;
        public string AgreementLinksHtmlAdditionalBodyStyles
        {
            get => _agreementLinksHtmlAdditionalBodyStyles;
            set
            {
                _agreementLinksHtmlAdditionalBodyStyles = value;
                RaisePropertyChanged(nameof(AgreementLinksHtmlAdditionalBodyStyles));

            }
        }

        public RegisterViewModel(Autofac.ILifetimeScope scope) :
            base(scope)
        {
            Title = "Register";
            RegisterUserCommand = SetupAsyncCommand(RegisterUserHandler, true, false, CommandCoordinatorScope.ViewModel);
            TermsAndConditionsCommand = SetupAsyncCommand(TermsAndConditionsHandler, false, false, CommandCoordinatorScope.ViewModel);
            PrivacyPolicyCommand = SetupAsyncCommand(PrivacyPolicyHandler, false, false, CommandCoordinatorScope.ViewModel);
            OnAgreeCheckedCommand = SetupCommand(OnAgreeCheckedHandler, false, CommandCoordinatorScope.ViewModel);

            // The order of these calls fixes the order used for clearing, counting and reporting
            // errors, with email first and postal code last.
            _validatableObjects.Add(EmailAddress);
            _validatableObjects.Add(ConfirmEmail);
            _validatableObjects.Add(Password);
            _validatableObjects.Add(FirstName);
            _validatableObjects.Add(LastName);
            _validatableObjects.Add(PhoneNumber);
            _validatableObjects.Add(PostalCode);
        }

        public override void Prepare(Parameters parameter)
        {
            // A null parameter leaves RequestedBy at whatever value it already holds.
            if (parameter != null)
            {
                RequestedBy = parameter.RequestedBy;
            }
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            Analytics.MeasureScreen(AnalyticsScreenNames.Register);
        }

        public ICommand OnAgreeCheckedCommand { get; protected set; }
        private void OnAgreeCheckedHandler()
        {
            AgreedToPolicies = !AgreedToPolicies;
        }

        public ICommand RegisterUserCommand { get; protected set; }
        /// <summary>
        /// Validation runs before the agreement check, so field errors are reported even when the
        /// box is unchecked. Each early return still passes through finally, so IsBusy is reset on
        /// every path.
        /// </summary>
        private async Task RegisterUserHandler()
        {
            try
            {
                IsBusy = true;

                // On failure, only the fields whose IsValid is false after this pass are sent with
                // the event, and no alert is shown.
                if( ! AreAllFieldsValid() )
                {
                    //Something invalid
                    FailedValidation?.Invoke(this, new FailedValidationEventArgs(ValidatableObjects.Where(x => !x.IsValid).ToList()));
                    return;
                }

                // Reached only after every field passed; the alert stands in for the event, and no
                // registration request is sent.
                if (!AgreedToPolicies)
                {
                    ShowAlert("Must Agree", "You must agree to the Terms and Conditions and Privacy Policy by checking the box.", "OK");
                    return;
                }

                // Any exception here skips the analytics, Tealium tracking and navigation and goes
                // to HandleException with the "Register Error" title.
                await Account.Instance.RegisterAsync(FirstName.Value, LastName.Value, EmailAddress.Value, Password.Value, PhoneNumber.Value, PostalCode.Value, true);

                //Measure event
                var dictionary = new Dictionary<string, string> { { "Action", "Register|Register User" } };
                Analytics.MeasureEvent(AnalyticsActions.ClickedEvent, dictionary);
            
                // The data layer is initialized only after registration succeeds, and before the
                // user_register event is tracked with customer_type set to new.
                TealiumService.InitializeDataLayer();

                //Track event
                var data = new Dictionary<string, object>();
                data.SafeAdd("customer_type", "new");
                TealiumService.TrackEvent("user_register", data);

                // Close runs only after navigation to the MFA step has completed.
                await this.Navigate<MFADuringRegistrationViewModel>(true);

                await Close();
            }
            catch (Exception ex)
            {
                HandleException(ex, "Register Error");
            }
            finally
            {
                IsBusy = false;
            }
        }

        public ICommand TermsAndConditionsCommand { get; protected set; }
        private Task TermsAndConditionsHandler()
        {
            return this.Navigate<AboutDetailViewModel, AboutDetailViewModel.Parameters>(new AboutDetailViewModel.Parameters() { AboutUrl = MobileApp.Instance.Settings.AppTermsConditionsUrl, AboutTitle = "Terms and Conditions" }, true);
        }

        public ICommand PrivacyPolicyCommand { get; protected set; }
        private Task PrivacyPolicyHandler()
        {
            return this.Navigate<AboutDetailViewModel, AboutDetailViewModel.Parameters>(new AboutDetailViewModel.Parameters() { AboutUrl = MobileApp.Instance.Settings.PrivacyPolicyUrl, AboutTitle = "Privacy Policy" }, true);
        }

        /// <summary>
        /// Returns true only when no object in _validatableObjects reports IsValid false after this
        /// pass. Email, password and name failures show the first message returned by the
        /// validator, while phone and postal code failures use fixed messages instead.
        /// </summary>
        private bool AreAllFieldsValid()
        {
            Web.Umbraco.Mobile.ApiModels.Validators.ValidationResponse validateResult;

            foreach (var vo in _validatableObjects)
            {
                // Clearing first keeps errors from an earlier submit from lingering on fields that
                // are now correct.
                vo.ClearErrors();
            }

            // One request object is reused: each later check overwrites Type and Object before
            // calling Validate again.
            var validateRequest = new Web.Umbraco.Mobile.ApiModels.Validators.ValidationRequest()
            {
                Type = ValidationType.Email,
                Object = EmailAddress.Value
            };

            validateResult = Web.Umbraco.Mobile.ApiModels.Validators.Validation.Validate(validateRequest);
            if (!validateResult.IsValid)
                EmailAddress.AddError(validateResult.Messages[0]);

            // An empty Confirm Email paired with a non-empty Email Address gets two errors, this
            // one and the mismatch below. When both are null or both are empty, Compare returns 0
            // and only this error is added.
            if (string.IsNullOrEmpty(ConfirmEmail.Value))
            {
                ConfirmEmail.AddError("Must enter Confirm Email.");
            }

            if (string.Compare(EmailAddress.Value, ConfirmEmail.Value) != 0)
            {
                ConfirmEmail.AddError("Email Address & Confirm Email do not match.");
            }

            validateRequest.Type = ValidationType.Password;
            validateRequest.Object = Password.Value;

            validateResult = Web.Umbraco.Mobile.ApiModels.Validators.Validation.Validate(validateRequest);
            if (!validateResult.IsValid)
            {
                Password.AddError(validateResult.Messages[0]);
            }

            validateRequest.Type = ValidationType.UserFirstName;
            validateRequest.Object = FirstName.Value;
            validateResult = Web.Umbraco.Mobile.ApiModels.Validators.Validation.Validate(validateRequest);
            if (!validateResult.IsValid)
            {
                FirstName.AddError(validateResult.Messages[0]);
            }

            validateRequest.Type = ValidationType.UserLastName;
            validateRequest.Object = LastName.Value;
            validateResult = Web.Umbraco.Mobile.ApiModels.Validators.Validation.Validate(validateRequest);
            if (!validateResult.IsValid)
            {
                LastName.AddError(validateResult.Messages[0]);
            }

            validateRequest.Type = ValidationType.Phone;
            validateRequest.Object = PhoneNumber.Value;
            validateResult = Web.Umbraco.Mobile.ApiModels.Validators.Validation.Validate(validateRequest);
            if (!validateResult.IsValid)
            {
                PhoneNumber.AddError("Please enter a valid 10-digit phone number.");
            }
            
            validateRequest.Type = ValidationType.PostalCode;
            validateRequest.Object = PostalCode.Value;
            validateResult = Web.Umbraco.Mobile.ApiModels.Validators.Validation.Validate(validateRequest);
            if (!validateResult.IsValid)
            {
                PostalCode.AddError("Please enter a valid 5-digit ZIP code.");
            }

            // The result comes from each field's IsValid state, not from the local Validate
            // results.
            return (from vo in _validatableObjects where !vo.IsValid select vo).Count() == 0;
        }

        private bool IsFirstNameValid()
        {
            return (!string.IsNullOrEmpty(FirstName.Value));
        }

        private bool IsLastNameValid()
        {
            return (!string.IsNullOrEmpty(LastName.Value));
        }

        private bool IsEmailAddressValid()
        {
            //Reference: https://docs.microsoft.com/en-us/dotnet/standard/base-types/regular-expressions#match-validation-rules
            var isValid = false;

            if (String.IsNullOrEmpty(EmailAddress.Value))
                return false;

            try
            {
                isValid = Regex.IsMatch(EmailAddress.Value,
                    @"^(?("")(""[^""]+?""@)|(([0-9a-z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-z])@))" +
                    @"(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-\w]*[0-9a-z]*\.)+[a-z0-9]{2,24}))$",
                    RegexOptions.IgnoreCase);
            }
            catch (RegexMatchTimeoutException)
            {
                isValid = false;
            }

            return isValid;
        }
    }
}
