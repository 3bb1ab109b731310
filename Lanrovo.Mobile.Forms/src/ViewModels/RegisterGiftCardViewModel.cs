using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Input;
using Lanrovo.Mobile.Forms.Messages;
using Lanrovo.Mobile.Forms.Validation;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels.Validators;
using CommunityToolkit.Mvvm.Messaging;
using GiftCard = Lanrovo.Web.Umbraco.Mobile.ApiModels.GiftCard;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    /// <summary>
    /// The add-a-gift-card form: a name of the customer's choosing and the card number. Saving
    /// checks both fields, registers the card to the signed-in customer and announces it with a
    /// GiftCardAddMessage, which the gift card lists use to show it.
    /// </summary>
    public class RegisterGiftCardViewModel : TalvabexViewModel
    {
        /// <summary>
        /// The number travels as a path segment of the request, so only letters and digits are
        /// accepted; spaces and dashes people type between the groups are removed first.
        /// </summary>
        private static readonly Regex CardNumberRegex = new Regex("^[A-Za-z0-9]+$", RegexOptions.Compiled);

        private readonly List<ValidatableObject<string>> _validatableObjects = new List<ValidatableObject<string>>();
        private readonly ValidatableObject<string> _giftCardName = new ValidatableObject<string>();
        private readonly ValidatableObject<string> _giftCardNumber = new ValidatableObject<string>();

        /// <summary>
        /// Raised after the service has registered a card, with the card it returned.
        /// </summary>
        public event EventHandler<RegisterGiftCardEventArgs> NewGiftCardRegistered;

        public ValidatableObject<string> GiftCardName => _giftCardName;
        public ValidatableObject<string> GiftCardNumber => _giftCardNumber;

        public ICommand RegisterGiftCard { get; protected set; }

        public RegisterGiftCardViewModel(Autofac.ILifetimeScope scope) : base(scope)
        {
            Title = "Add a Gift Card";
            InAppMessagePageName = "RegisterGiftCard";
            RegisterGiftCard = SetupAsyncCommand(RegisterGiftCardHandler);

            _validatableObjects.Add(GiftCardName);
            _validatableObjects.Add(GiftCardNumber);
        }

        /// <summary>
        /// Empties both fields and their errors, for the next card.
        /// </summary>
        public void ClearFields()
        {
            foreach (ValidatableObject<string> validatableObject in _validatableObjects)
            {
                validatableObject.Value = string.Empty;
                validatableObject.ClearErrors();
            }
        }

        public override void Stop()
        {
            base.Stop();
            // Listeners are dropped so this form does not keep them alive after its screen is
            // gone.
            NewGiftCardRegistered = null;
            ClearFields();
        }

        private static string NormalizeCardNumber(string number)
        {
            return (number ?? string.Empty).Replace(" ", string.Empty).Replace("-", string.Empty).Trim();
        }

        /// <summary>
        /// Errors from an earlier attempt are cleared first; each field shows its first problem.
        /// </summary>
        private bool AreAllFieldsValid()
        {
            foreach (ValidatableObject<string> validatableObject in _validatableObjects)
            {
                validatableObject.ClearErrors();
            }

            ValidationResponse nameResponse = Lanrovo.Web.Umbraco.Mobile.ApiModels.Validators.Validation.Validate(new ValidationRequest
            {
                Type = ValidationType.OnlyLettersNumbersAndSpace,
                Object = GiftCardName.Value?.Trim() ?? string.Empty
            });
            if (!nameResponse.IsValid) GiftCardName.AddError(nameResponse.Messages[0]);

            var number = NormalizeCardNumber(GiftCardNumber.Value);
            if (number.Length == 0)
            {
                GiftCardNumber.AddError("Must enter a card number.");
            }
            else if (!CardNumberRegex.IsMatch(number))
            {
                GiftCardNumber.AddError("The card number may contain only letters and numbers.");
            }

            return _validatableObjects.All(x => x.IsValid);
        }

        private async Task RegisterGiftCardHandler()
        {
            const string errorTitle = "Add Gift Card Error";

            if (!Account.Instance.IsLoggedIn)
            {
                ShowAlert(errorTitle, "Please sign in to add a gift card to your account.", "OK");
                return;
            }

            if (!AreAllFieldsValid())
            {
                return;
            }

            GiftCard giftCard;
            try
            {
                IsBusy = true;
                ShowProgress();

                var response = await new CustomerClient().RegisterGiftCardV2Async(
                    Account.Instance.Customer.Id,
                    GiftCardName.Value.Trim(),
                    NormalizeCardNumber(GiftCardNumber.Value));
                giftCard = response?.Data;
            }
            catch (RestResourceConflict conflict)
            {
                // The service explains what is wrong with the card, for example an unknown number
                // or one that is already registered.
                MobileApp.Instance.LogException(conflict);
                var message = conflict.Response?.FriendlyStatusMessages;
                ShowAlert(errorTitle, string.IsNullOrWhiteSpace(message) ? "Unable to add this gift card. Please check the card number and try again." : message.Trim(), "OK");
                return;
            }
            catch (RestServiceInvocationException e)
            {
                MobileApp.Instance.LogException(e);
                ShowAlert(errorTitle, "You appear to be offline. Please check your network connection and try again.", "OK");
                return;
            }
            catch (Exception e)
            {
                MobileApp.Instance.LogException(e);
                ShowAlert(errorTitle, "Unable to add this gift card. Please check the card number and try again.", "OK");
                return;
            }
            finally
            {
                IsBusy = false;
                DismissProgress();
            }

            if (giftCard == null)
            {
                ShowAlert(errorTitle, "Unable to add this gift card. Please check the card number and try again.", "OK");
                return;
            }

            NewGiftCardRegistered?.Invoke(this, new RegisterGiftCardEventArgs { RegisteredGiftCard = giftCard });
            // The lists add the card and the inline form is cleared by its owner in response.
            WeakReferenceMessenger.Default.Send(new GiftCardAddMessage(giftCard));

            // Only the screen of its own (the navigation service initializes it) closes; the
            // form inside the gift cards page stays where it is.
            if (IsInitialized)
            {
                ClearFields();
                await Close();
            }
        }
    }
}
