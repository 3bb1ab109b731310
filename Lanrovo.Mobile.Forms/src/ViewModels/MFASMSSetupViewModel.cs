/*
 * Lets the user enter a phone number for SMS multi-factor setup and saves it to the signed-in
 * customer's profile. Initialize records an analytics screen view, then LoadProfile fetches the
 * customer's details into _customerProfile. UpdateProfileCommand validates the single PhoneNumber
 * field and raises FailedValidation with the invalid objects on failure. Otherwise DoUpdateProfile
 * sends a profile update built from the loaded details plus the new phone, and the static
 * PhoneNumberUpdated event is raised afterwards. LoadProfile must have filled _customerProfile
 * before an update, because the request reads its members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.Validation;
using CommunityToolkit.Mvvm.Input;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Lanrovo.Web.Umbraco.Mobile.ApiModels.Validators;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class MFASMSSetupViewModel : TalvabexViewModel
    {
        #region Private Variables

        /// <summary>
        /// Set only when the details response carries data. It stays null otherwise, and
        /// DoUpdateProfile then dereferences it.
        /// </summary>
        private Customer _customerProfile;

        #endregion

        /// <summary>
        /// Static, so handlers hear updates from every instance of this view model, not just the
        /// one they subscribed through.
        /// </summary>
        public static event EventHandler PhoneNumberUpdated;
        public event EventHandler<FailedValidationEventArgs> FailedValidation;

        #region Public Properities

        // Validatable Objects
        private List<ValidatableObject<string>> _validatableObjects = new List<ValidatableObject<string>>();
        /// <summary>
        /// Holds only PhoneNumber, added in the constructor; AreAllFieldsValid clears and checks
        /// every entry, and FailedValidation reports the invalid ones.
        /// </summary>
        public IReadOnlyList<ValidatableObject<string>> ValidatableObjects => _validatableObjects;

        // Phone Number
        private ValidatableObject<string> _phoneNumber = new ValidatableObject<string>();
        public ValidatableObject<string> PhoneNumber => _phoneNumber;

        #endregion

        #region Constructors


        public MFASMSSetupViewModel(ILifetimeScope scope) : base(scope)
        {
            _validatableObjects.Add(this.PhoneNumber);

            // Saving raises PhoneNumberUpdated, whose handler runs the verify screen's SMS
            // command; held in this view model's scope, the save does not refuse that command.
            this.UpdateProfileCommand = this.SetupAsyncCommand(this.UpdateProfileHandler, commandCoordinatorScope: CommandCoordinatorScope.ViewModel);
            this.CancelCommand = this.SetupAsyncCommand(this.Cancel);

            this.AutoTrackTealiumPageView = true;
        }

        #endregion

        #region Methods

        public override async Task Initialize()
        {
            await base.Initialize();

            Analytics.MeasureScreen(AnalyticsScreenNames.AddMFASMSPhone);
            await this.LoadProfile();
        }

        public async Task LoadProfile()
        {
            try
            {
                this.IsBusy = true;

                var customerClient = new CustomerClient();
                var response = await customerClient.DetailsAsync(Account.Instance.Customer.Id);

                if (response.Data != null)
                {
                    _customerProfile = response.Data;
                }
                // Set even when Data was null, so IsInitialized does not guarantee that
                // _customerProfile was loaded.
                this.IsInitialized = true;
            }
            catch (Exception e)
            {
                // On an exception IsInitialized is not set, and the alert is shown through
                // HandleException.
                this.HandleException(e, alertTitle: "Update Profile Error");
            }
            finally
            {
                this.IsBusy = false;
            }
        }

        #endregion

        #region Commands

        public ICommand CancelCommand { get; protected set; }
        private async Task Cancel()
        {
            await Close();
        }

        public ICommand UpdateProfileCommand { get; protected set; }
        private async Task UpdateProfileHandler()
        {
            // Ensure fields are valid
            if (!this.AreAllFieldsValid())
            {
                // The invalid-object list is built only when someone subscribes.
                if (this.FailedValidation != null)
                {
                    var failedObjects = this.ValidatableObjects.Where(x => !x.IsValid).ToList();
                    this.FailedValidation.Invoke(this, new FailedValidationEventArgs(failedObjects));
                }

                return;
            }

            await this.DoUpdateProfile();
            // DoUpdateProfile catches its own exceptions, so this line also runs after a save that
            // raised one.
            PhoneNumberUpdated?.Invoke(this, new EventArgs());
        }

        public async Task DoUpdateProfile()
        {
            try
            {
                this.IsBusy = true;

                // The update carries the loaded profile fields unchanged; only Phone comes from
                // user input.
                var updateRequest = new ProfileUpdate
                {
                    Id = _customerProfile.Id,
                    FirstName = _customerProfile.FirstName,
                    LastName = _customerProfile.LastName,
                    Email = _customerProfile.Email,
                    Gender = _customerProfile.Gender,
                    BirthDate = _customerProfile.BirthDate,
                    PostalCode = _customerProfile.PostalCode,
                    Phone = this.PhoneNumber.Value,
                };

                await Account.Instance.UpdateProfileAsync(updateRequest);

                await Close();
            }
            catch (RestAuthException authEx)
            {
                // An authentication failure gets a fixed title and message, recorded with
                // SetViewModelException and shown in an alert, instead of going through
                // HandleException.
                var title = "Error Updating Profile";
                var logMessage = "Invalid password provided.";

                             
                SetViewModelException(authEx, title, logMessage);
                ShowAlert(title, logMessage, "OK");
               
            }
            catch (Exception e)
            {
                HandleException(e, "Error Updating Profile", false);
            }
            finally
            {
                this.IsBusy = false;
            }

        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Clears every object's errors first, so messages from an earlier attempt don't carry
        /// over. An empty phone gets a "Must enter" error; any other value goes to the shared phone
        /// validator. For example, an empty string adds one error and makes the method return
        /// false.
        /// </summary>
        private bool AreAllFieldsValid()
        {
            // Clear errors

            foreach (var item in _validatableObjects)
            {
                item.ClearErrors();
            }

            // Ensure that phone number has a valid value.

            var request = new ValidationRequest();

            // Phone
            if (string.IsNullOrEmpty(this.PhoneNumber.Value))
            {
                this.PhoneNumber.AddError("Must enter Phone Number.");
            }
            else
            {
                request.Type = ValidationType.Phone;
                request.Object = this.PhoneNumber.Value;
                var response = Lanrovo.Web.Umbraco.Mobile.ApiModels.Validators.Validation.Validate(request);

                if (!response.IsValid)
                {
                    // Only the validator's first message is shown, even if it returns several.
                    this.PhoneNumber.AddError(response.Messages[0]);
                }
            }

            // True only when no validatable object reports IsValid as false.
            return this._validatableObjects.Where(x => !x.IsValid).Count() == 0;
        }

        #endregion
    }
}
