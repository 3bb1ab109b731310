/*
 * Changes the signed-in customer's email address. The UpdateEmailAddress command runs
 * AreAllFieldsValid, which clears and refills the error lists of the three ValidatableObjects.
 * Only when that succeeds does DoUpdateEmailAddress send a ProfileUpdate, broadcast a
 * ProfileEdited refresh and close the page. Authentication failures get a fixed password alert,
 * and other errors go through HandleException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Lanrovo.Mobile.Forms.Messages;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.Validation;
using Xamarin.Forms;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Lanrovo.Web.Umbraco.Mobile.ApiModels.Validators;
using Lanrovo.Mobile.Forms.Enums;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public partial class UpdateEmailViewModel : TalvabexViewModel, ICloseOnSignOut
    {
        public UpdateEmailViewModel(ILifetimeScope scope)
            : base(scope)
        {
            Title = "Update Email Address";
            // This list sets which fields AreAllFieldsValid clears and checks for IsValid. A field
            // left out here would never block the update.
            _validatableObjects.Add(EmailAddress);
            _validatableObjects.Add(ConfirmEmailAddress);
            _validatableObjects.Add(Password);
            AutoTrackTealiumPageView = true;
        }

        private readonly List<ValidatableObject<string>> _validatableObjects = new List<ValidatableObject<string>>();

        public ValidatableObject<string> EmailAddress { get; } = new ValidatableObject<string>();

        public ValidatableObject<string> ConfirmEmailAddress { get; } = new ValidatableObject<string>();

        public ValidatableObject<string> Password { get; } = new ValidatableObject<string>();

        [RelayCommand]
        private async Task UpdateEmailAddress()
        {
            if (!AreAllFieldsValid())
            {
                return;
            }

            await DoUpdateEmailAddress();
        }

        [RelayCommand]
        private async Task Cancel()
        {
            await Close();
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            Analytics.MeasureScreen(AnalyticsScreenNames.UpdateEmailAddress);
        }
        #region Private Methods

        private async Task DoUpdateEmailAddress()
        {
            try
            {
                IsBusy = true;
                // Name, phone and postal code are copied from the current Account customer, so the
                // request differs from the stored profile only in email. The entered password goes
                // in OldPassword.
                var request = new ProfileUpdate
                {
                    Id = Account.Instance.Customer.Id,
                    Email = EmailAddress.Value,
                    OldPassword = Password.Value,
                    FirstName = Account.Instance.Customer.FirstName,
                    LastName = Account.Instance.Customer.LastName,
                    Phone = Account.Instance.Customer.Phone,
                    PostalCode = Account.Instance.Customer.PostalCode
                };
                await Account.Instance.UpdateProfileAsync(request);
                // Reached only when UpdateProfileAsync returns without throwing. On failure no
                // refresh is broadcast and the page stays open for another try.
                WeakReferenceMessenger.Default.Send(new RefreshMessage(RefreshFlag.ProfileEdited));
                await Close();
            }
            catch (RestAuthException)
            {
                // A RestAuthException is reported as a wrong password instead of being passed to
                // HandleException.
                ShowAlert("Error Updating Email", "Invalid password provided.", "OK");
            }
            catch (Exception ex)
            {

                HandleException(ex, "Error Updating Email", false, HandleExceptionType.ShowAlert);

            }
            finally
            {
                // Cleared in finally so the busy state ends on success and on both error paths.
                IsBusy = false;
            }
        }

        private bool AreAllFieldsValid()
        {
            foreach (var validatableObject in _validatableObjects)
            {
                // Errors from an earlier attempt are cleared first, so each call reports only the
                // current input.
                validatableObject.ClearErrors();
            }

            var validation = Lanrovo.Web.Umbraco.Mobile.ApiModels.Validators.Validation.Validate(new ValidationRequest { Type = ValidationType.Email, Object = EmailAddress.Value });
            if (!validation.IsValid)
            {
                // Only the first validator message is shown.
                EmailAddress.AddError(validation.Messages[0]);
            }


            if (string.IsNullOrWhiteSpace(ConfirmEmailAddress.Value))
            {
                ConfirmEmailAddress.AddError("Must enter Email Confirmation.");
            }

            if (EmailAddress.Value != null && !EmailAddress.Value.Equals(ConfirmEmailAddress.Value))
            {
                ConfirmEmailAddress.AddError("New Email & Email Confirmation do not match.");
            }

            if (EmailAddress.Value != null && EmailAddress.Value.Equals(Account.Instance.Customer.Email, StringComparison.OrdinalIgnoreCase))
            {
                EmailAddress.AddError("The email address entered above is already associated with this account. If you wish to update, please input a new email address.");
            }

            if (string.IsNullOrWhiteSpace(Password.Value))
            {
                Password.AddError("Must enter password to update email address.");
            }

            // The result is true only if none of the three fields collected an error above.
            return _validatableObjects.All(x => x.IsValid);
        }

        #endregion
    }
}
