/*
 * Lets a signed-in user change their password by checking both fields on the device and then
 * sending a profile update. The change command validates first and sends nothing if any field has
 * an error. The update carries the old and new passwords plus the current customer's stored
 * details, and the page closes only after it succeeds. Cancel simply closes the page.
 */
namespace Lanrovo.Mobile.Forms.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using Autofac;
    using Lanrovo.Mobile.Forms.Services;
    using Lanrovo.Mobile.Forms.Validation;
    using Lanrovo.Web.Umbraco.Mobile.ApiClients;
    using Lanrovo.Web.Umbraco.Mobile.ApiModels;
    using Lanrovo.Web.Umbraco.Mobile.ApiModels.Validators;

    /// <summary>
    ///     Display the change password UI
    /// </summary>
    public class ChangePasswordViewModel : TalvabexViewModel, ICloseOnSignOut
    {
        /// <summary>
        /// Cancel command, goes back a page
        /// </summary>
        public ICommand CancelCommand { get; }
        /// <summary>
        /// Wraps Close in a task-returning method so it can be bound through SetupAsyncCommand like
        /// the change command.
        /// </summary>
        private async Task Cancel()
        {
            await Close();
        }

        /// <summary>
        ///     Command object to change the password
        /// </summary>
        public ICommand ChangePasswordCommand { get; }

        /// <summary>
        ///     Allow the user to change their password
        /// </summary>
        private async Task ChangePassword()
        {
            // Errors found during validation stay on the field objects for the UI to show.
            if (!AreAllFieldsValid())
            {
                return;
            }

            await DoChangePassword();
        }

        /// <summary>
        /// Every field that AreAllFieldsValid clears and checks at the end; a new input must be
        /// added here in the constructor or its errors are ignored by the final check.
        /// </summary>
        private readonly List<ValidatableObject<string>> _validatableObjects = new List<ValidatableObject<string>>();
        /// <summary>
        ///     Current password
        /// </summary>
        public ValidatableObject<string> CurrentPassword { get; } = new ValidatableObject<string>();

        /// <summary>
        ///     New password
        /// </summary>
        public ValidatableObject<string> NewPassword { get; } = new ValidatableObject<string>();

        /// <summary>
        ///     Constructs an instance of this view model
        /// </summary>
        /// <param name="scope">IoC container</param>
        public ChangePasswordViewModel(ILifetimeScope scope)
            : base(scope)
        {
            Title = "Change Password";
            InAppMessagePageName = "ChangePassword";
            ChangePasswordCommand = SetupAsyncCommand(ChangePassword, true, true);
            CancelCommand = SetupAsyncCommand(Cancel);

            _validatableObjects.Add(CurrentPassword);
            _validatableObjects.Add(NewPassword);

            AutoTrackTealiumPageView = true;
        }

        /// <summary>
        /// Initialize overload to measure analytics
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();
            Analytics.MeasureScreen(AnalyticsScreenNames.ChangePassword);
        }

        private async Task DoChangePassword()
        {
            try
            {
                this.IsBusy = true;

                // Name, phone, postal code and email are copied from the current customer, so the
                // update resends the stored values unchanged alongside the passwords.
                ProfileUpdate changePasswordRequest = new ProfileUpdate
                {
                    Id = Account.Instance.Customer.Id,
                    OldPassword = CurrentPassword.Value,
                    NewPassword = NewPassword.Value,
                    FirstName = Account.Instance.Customer.FirstName,
                    LastName = Account.Instance.Customer.LastName,
                    Phone = Account.Instance.Customer.Phone,
                    PostalCode = Account.Instance.Customer.PostalCode,
                    Email = Account.Instance.Customer.Email
                };

                // The page closes only if the update returns without throwing; on any error it
                // stays open with the entered values.
                await Account.Instance.UpdateProfileAsync(changePasswordRequest);
                await this.Close();
            }
            catch (RestAuthException)
            {
                // An authentication failure from the API is read as a wrong current password
                // rather than a general error.
                ShowAlert("Error changing password", "Current password did not match this account.", "OK");
            }
            catch (Exception ex)
            {
                HandleException(ex, "Error changing password");
            }
            finally
            {
                // Resetting in finally clears the busy state after success, the alert, or the
                // general error handler.
                this.IsBusy = false;
            }
        }

        /// <summary>
        /// Determine if the current password and new password are valid
        /// </summary>
        private bool AreAllFieldsValid()
        {
            foreach (ValidatableObject<string> validatableObject in _validatableObjects)
            {
                // Clearing first keeps messages from an earlier attempt from blocking this one.
                validatableObject.ClearErrors();
            }

            if (string.IsNullOrWhiteSpace(CurrentPassword.Value))
            {
                CurrentPassword.AddError("Must enter current password.");
            }

            if (string.IsNullOrWhiteSpace(NewPassword.Value))
            {
                NewPassword.AddError("Must enter new password.");
            }

            // Runs even when the new password is blank, with a null value passed as empty, so a
            // blank field can collect both messages.
            ValidationResponse validationResponse = Lanrovo.Web.Umbraco.Mobile.ApiModels.Validators.Validation.Validate(new ValidationRequest
            {
                Type = ValidationType.Password,
                Object = NewPassword?.Value ?? string.Empty
            });
            if (!validationResponse.IsValid)
            {
                // Only the first validator message is shown, even if it returns several.
                NewPassword.AddError(validationResponse.Messages[0]);
            }

            // True only when every registered field reports valid after this pass.
            return _validatableObjects.All(x => x.IsValid);
        }


    }
}
