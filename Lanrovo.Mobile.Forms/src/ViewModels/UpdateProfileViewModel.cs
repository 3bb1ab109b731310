/*
 * Loads and edits the signed-in customer's profile. Initialize records the screen and calls
 * LoadProfile, which fetches customer details, keeps the response in _resp and fills the editable
 * fields, gender and birth date. The UpdateProfile command validates through AreAllFieldsValid and
 * raises FailedValidation with the failing fields when checks fail. Otherwise DoUpdateProfile
 * sends a ProfileUpdate, broadcasts a ProfileEdited refresh and closes the page. Validation
 * compares the entered email with the one loaded into _resp, so LoadProfile has to finish first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using Lanrovo.Framework.Enums.Customer;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Lanrovo.Mobile.Forms.Enums;
using Lanrovo.Mobile.Forms.Messages;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.Validation;
using Xamarin.Forms;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Lanrovo.Web.Umbraco.Mobile.ApiModels.Validators;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public partial class UpdateProfileViewModel : TalvabexViewModel, ICloseOnSignOut
    {
        /// <summary>
        /// Fields checked by AreAllFieldsValid and exposed through ValidatableObjects; the
        /// constructor fills this list.
        /// </summary>
        private readonly List<ValidatableObject<string>> _validatableObjects = new List<ValidatableObject<string>>();
        private readonly ValidatableObject<string> _firstName = new ValidatableObject<string>();
        private readonly ValidatableObject<string> _lastName = new ValidatableObject<string>();
        private readonly ValidatableObject<string> _emailAddress = new ValidatableObject<string>();
        private readonly ValidatableObject<string> _confirmEmail = new ValidatableObject<string>();
        private readonly ValidatableObject<string> _postalCode = new ValidatableObject<string>();
        private readonly ValidatableObject<string> _phoneNumber = new ValidatableObject<string>();
        /// <summary>
        /// Details response from LoadProfile. Its email is the baseline that decides whether email
        /// validation runs.
        /// </summary>
        private BaseResponse<Customer> _resp;
        private DateTime? _dateOfBirth = null;

        /// <summary>
        /// Raised by UpdateProfile only when at least one check fails, carrying the list of fields
        /// that failed.
        /// </summary>
        public event EventHandler<FailedValidationEventArgs> FailedValidation;

        public UpdateProfileViewModel(ILifetimeScope scope)
            : base(scope)
        {
            Title = "Edit Profile";
            InAppMessagePageName = "EditProfile"; 
            // Caption strings for the gender choices; the chosen value is held separately in
            // Gender.
            Genders.Add("Not Provided");
            Genders.Add("Male");
            Genders.Add("Female");

            // ConfirmEmail is listed so it is cleared and counted, even though it is only checked
            // when the email changes.
            _validatableObjects.Add(EmailAddress);
            _validatableObjects.Add(ConfirmEmail);
            _validatableObjects.Add(FirstName);
            _validatableObjects.Add(LastName);
            _validatableObjects.Add(PhoneNumber);
            _validatableObjects.Add(PostalCode);
            AutoTrackTealiumPageView = true;
        }

        public IReadOnlyList<ValidatableObject<string>> ValidatableObjects => _validatableObjects;

        public List<string> Genders { get; protected set; } = new System.Collections.Generic.List<string>();

        public ValidatableObject<string> FirstName => _firstName;

        public ValidatableObject<string> LastName => _lastName;

        public ValidatableObject<string> EmailAddress => _emailAddress;

        public ValidatableObject<string> ConfirmEmail => _confirmEmail;

        public ValidatableObject<string> PostalCode => _postalCode;

        public ValidatableObject<string> PhoneNumber => _phoneNumber;

        /// <summary>
        /// The generated Gender property also raises a change notification for GenderCaption, which
        /// is derived from it.
        /// </summary>
        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(GenderCaption))]
        private GenderType? _gender;
        public string GenderCaption
        {
            get
            {
                // Null and NotProvided both read "Not Provided"; any other value shows its enum
                // name.
                if (Gender.HasValue && Gender.Value != GenderType.NotProvided)
                {
                    return Gender.ToString();
                }
                else
                {
                    return "Not Provided";
                }
            }
        }

        public DateTime? DateOfBirth
        {
            get { return _dateOfBirth; }
            set
            {
                // Every birth date is moved into 1904, keeping only month and day, so 15 March
                // 1987 is stored as 15 March 1904. 1904 is a leap year, so 29 February fits too.
                if(value.HasValue && value.Value.Year != 1904)
                {
                    value = new DateTime(1904, value.Value.Month, value.Value.Day);
                }
                _dateOfBirth = value;
                // DateOfBirthCaption derives from this value, so both notifications are raised.
                RaisePropertyChanged(nameof(DateOfBirth));
                RaisePropertyChanged(nameof(DateOfBirthCaption));
            }
        }

        public string DateOfBirthCaption
        {
            get
            {
                if (DateOfBirth == null)
                {
                    return "Not Provided";
                }
                else
                {
                    // Only month and day are shown, such as "03/15", which matches the year-less
                    // value stored above.
                    return DateOfBirth.Value.ToString("MM/dd");
                }
            }
        }

        [RelayCommand]
        private async Task UpdateProfile()
        {
            if (!AreAllFieldsValid())
            {
                // Only failing fields are passed, judged by IsValid after the errors
                // AreAllFieldsValid just added.
                if (FailedValidation != null)
                {
                    FailedValidation.Invoke(this, new FailedValidationEventArgs(ValidatableObjects.Where(x => x.IsValid == false).ToList()));
                }
                return;
            }

            await DoUpdateProfile();
        }

        [RelayCommand]
        private async Task Cancel()
        {
            await Close();
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            Analytics.MeasureScreen(AnalyticsScreenNames.UpdateProfile);
            // Runs after base initialization and the screen measurement. The view model is marked
            // initialized only when loading succeeds.
            await LoadProfile();
        }

        public async Task LoadProfile()
        {
            try
            {
                IsBusy = true;

                _resp = await new CustomerClient().DetailsAsync(Account.Instance.Customer.Id);

                // Name, email, postal code and phone are read through the BasicCustomer cast,
                // while gender and birth date come from the response data directly. Setting
                // DateOfBirth applies the 1904 normalization.
                FirstName.Value = ((BasicCustomer)_resp.Data).FirstName;
                LastName.Value = ((BasicCustomer)_resp.Data).LastName;
                EmailAddress.Value = ((BasicCustomer)_resp.Data).Email;
                Gender = _resp.Data.Gender;
                PostalCode.Value = ((BasicCustomer)_resp.Data).PostalCode;
                PhoneNumber.Value = ((BasicCustomer)_resp.Data).Phone;
                DateOfBirth = _resp.Data.BirthDate;

                // Skipped when DetailsAsync or any field copy throws; the catch below then reports
                // the error.
                IsInitialized = true;
            }
            catch (Exception ex)
            {
                HandleException(ex, "Update Profile Error", true, TalvabexViewModel.HandleExceptionType.ShowAlert);
            }
            finally
            {
                IsBusy = false;
            }
        }

        #region Private Methods

        public async Task DoUpdateProfile()
        {
            try
            {
                IsBusy = true;

                // Every editable field is sent, including the normalized birth date and a possibly
                // null Gender. No password is included.
                var request = new ProfileUpdate
                {
                    Id = Account.Instance.Customer.Id,
                    FirstName = FirstName.Value,
                    LastName = LastName.Value,
                    Email = EmailAddress.Value,
                    Gender = Gender,
                    BirthDate = DateOfBirth,
                    PostalCode = PostalCode.Value,
                    Phone = PhoneNumber.Value
                };

                await Account.Instance.UpdateProfileAsync(request);
                // Reached only after UpdateProfileAsync returns. On failure no refresh is sent and
                // the page stays open.
                WeakReferenceMessenger.Default.Send(new RefreshMessage(RefreshFlag.ProfileEdited));
                await Close();
            }
            catch (RestAuthException ex)
            {
                var title = "Error Updating Profile";
                var message = "Invalid password provided.";
                // Unlike the general error path, an auth failure is recorded with
                // SetViewModelException before the alert is shown.
                SetViewModelException(ex, title, message);
                ShowAlert(title, message, "OK");
            }
            catch (Exception ex)
            {
                HandleException(ex, "Error Updating Profile", false, TalvabexViewModel.HandleExceptionType.ShowAlert);
            }
            finally
            {
                IsBusy = false;
            }
        }

        private bool AreAllFieldsValid()
        {
            // Clears errors from any previous attempt so the result reflects only the current
            // input.
            foreach (var validatableObject in _validatableObjects)
            {
                validatableObject.ClearErrors();
            }

            // One request object is reused, and each check below overwrites Type and Object before
            // calling Validate.
            var request = new ValidationRequest();
            request.Type = ValidationType.ValidCharactersFirstName;
            request.Object = FirstName.Value;
            var validation = Lanrovo.Web.Umbraco.Mobile.ApiModels.Validators.Validation.Validate(request);
            if (!validation.IsValid)
            {
                // Only the first validator message is added to the field.
                FirstName.AddError(validation.Messages[0]);
            }

            request.Type = ValidationType.ValidCharactersLastName;
            request.Object = LastName.Value;
            validation = Lanrovo.Web.Umbraco.Mobile.ApiModels.Validators.Validation.Validate(request);
            if (!validation.IsValid)
            {
                LastName.AddError(validation.Messages[0]);
            }

            // Email checks run only when the entered address differs from the one loaded into
            // _resp. Leaving it unchanged skips both validation and the confirmation entry. The
            // comparison is ordinal, so a change in case alone counts as different.
            if (EmailAddress.Value != ((BasicCustomer)_resp.Data).Email)
            {
                request.Type = ValidationType.Email;
                request.Object = EmailAddress.Value;
                validation = Lanrovo.Web.Umbraco.Mobile.ApiModels.Validators.Validation.Validate(request);
                if (!validation.IsValid)
                {
                    EmailAddress.AddError(validation.Messages[0]);
                }

                if (string.IsNullOrEmpty(ConfirmEmail.Value))
                {
                    ConfirmEmail.AddError("Must enter Email Confirmation.");

                }

                if(!EmailAddress.Value.Equals(ConfirmEmail.Value))
                {
                    ConfirmEmail.AddError("New Email & Email Confirmation do not match");
                }
            }

            // An empty postal code gets its own message; only non-empty values reach the shared
            // validator.
            if (string.IsNullOrEmpty(PostalCode.Value))
            {
                PostalCode.AddError("Must enter ZIP Code.");
            }
            else
            {
                request.Type = ValidationType.PostalCode;
                request.Object = PostalCode.Value;
                validation = Lanrovo.Web.Umbraco.Mobile.ApiModels.Validators.Validation.Validate(request);
                if (!validation.IsValid)
                {
                    PostalCode.AddError(validation.Messages[0]);
                }
            }

            // Phone follows the same pattern: a required-value message when empty, otherwise the
            // validator's first message.
            if (string.IsNullOrEmpty(PhoneNumber.Value))
            {
                PhoneNumber.AddError("Must enter Phone Number.");
            }
            else
            {
                request.Type = ValidationType.PhoneNumber;
                request.Object = PhoneNumber.Value;
                validation = Lanrovo.Web.Umbraco.Mobile.ApiModels.Validators.Validation.Validate(request);
                if (!validation.IsValid)
                {
                    PhoneNumber.AddError(validation.Messages[0]);
                }
            }

            // True when no listed field has an error, which is the same as checking that all are
            // valid.
            return _validatableObjects.Where(x => !x.IsValid).Count() == 0;
        }

        #endregion
    }
}
