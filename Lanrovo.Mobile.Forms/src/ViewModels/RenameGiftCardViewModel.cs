/*
 * Lets the user rename a gift card. Prepare takes the card from the navigation parameters and
 * copies its name into an editable field that can be validated. The rename command first clears
 * the field's errors and checks it again. If the check fails, it raises FailedValidation with the
 * invalid fields and stops. Otherwise it writes the new name onto the card, sends the change to
 * the server, broadcasts an update message and closes the page, and any failure along the way is
 * shown as an alert. Prepare has to run before the command, because the handler reads GiftCard.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Lanrovo.Mobile.Forms.Messages;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.Validation;
using Lanrovo.Mobile.Forms.Views;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Lanrovo.Web.Umbraco.Mobile.ApiModels.Validators;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using GiftCard = Lanrovo.Web.Umbraco.Mobile.ApiModels.GiftCard;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class RenameGiftCardViewModel : TalvabexViewModel<RenameGiftCardViewModel.Parameters>, ICloseOnSignOut
    {
        /// <summary>
        /// Every field that AreAllFieldsValid clears and checks, also exposed as
        /// ValidatableObjects. The constructor adds only the name field, so it holds one entry.
        /// </summary>
        private readonly List<ValidatableObject<string>> _validatableObjects = new List<ValidatableObject<string>>();
        private readonly ValidatableObject<string> _giftCardName = new ValidatableObject<string>();

        private GiftCard _giftCard;

        /// <summary>
        /// Raised only when validation fails and a handler is attached, carrying the fields that
        /// hold errors so the view can react to them.
        /// </summary>
        public event EventHandler<FailedValidationEventArgs> FailedValidation;
        
        public GiftCard GiftCard
        {
            get => _giftCard;
            protected set
            {
                _giftCard = value;
                RaisePropertyChanged();
            }
        }
        
        public IReadOnlyList<ValidatableObject<string>> ValidatableObjects => _validatableObjects;
        public ValidatableObject<string> GiftCardName => _giftCardName;

        public RenameGiftCardViewModel(Autofac.ILifetimeScope scope) : base(scope)
        {
            Title = "Rename Gift Card";
            InAppMessagePageName = "RegisterGiftCard";
            RenameGiftCardCommand = SetupAsyncCommand(RenameGiftCardHandler);
            CloseRenameGiftCardCommand = SetupAsyncCommand(CloseRenameGiftCardHandler);

            // Registering the name field here puts it into the clear-and-check pass and into the
            // error list passed to FailedValidation.
            _validatableObjects.Add(GiftCardName);
        }

        public override void Prepare(Parameters parameter)
        {
            if (parameter != null)
            {
                GiftCard = parameter.GiftCard;
                // Seeds the field with the current name, so the entry starts filled and an
                // unchanged name still passes validation.
                GiftCardName.Value = GiftCard.Name;
            }
        }

        #region Rename Gift Card ICommand

        private bool AreAllFieldsValid()
        {
            foreach (ValidatableObject<string> validatableObject in _validatableObjects)
            {
                // Errors are cleared first so that messages from an earlier attempt don't linger
                // and keep a corrected name marked invalid.
                validatableObject.ClearErrors();
            }

            ValidationResponse validationResponse = Lanrovo.Web.Umbraco.Mobile.ApiModels.Validators.Validation.Validate(new ValidationRequest
            {
                Type = ValidationType.OnlyLettersNumbersAndSpace,
                Object = GiftCardName.Value
            });

            // Only the first message from the response is attached to the field.
            if (!validationResponse.IsValid) GiftCardName.AddError(validationResponse.Messages[0]);

            // True once no registered field holds an error after this pass.
            return _validatableObjects.Where(x => !x.IsValid).Count() == 0;
        }

        public ICommand RenameGiftCardCommand { get; protected set; }

        private async Task RenameGiftCardHandler()
        {
            if (!AreAllFieldsValid())
            {
                if (FailedValidation != null)
                {
                    var errorObjects =
                        ValidatableObjects.Where(x => !x.IsValid).ToList();

                    FailedValidation(this, new FailedValidationEventArgs(errorObjects));
                }

                // A failed check ends here, before any server call or change to the card.
                return;
            }

            try
            {
                GiftCard.Name = GiftCardName.Value;
                // The server receives the customer id, the new name and the card number, and its
                // Data flag tells whether the rename took effect.
                var response = await new CustomerClient()
                    .UpdateGiftCard(Account.Instance.Customer.Id, GiftCard.Name, GiftCard.Number);
                
                // A false Data is turned into an exception so it reaches the same alert as other
                // errors, with that message as the text.
                if (response.Data)
                {
                    GiftCardUpdateMessage result = new GiftCardUpdateMessage(GiftCard);
                    // Broadcasting the updated card lets other listeners show the new name. It is
                    // sent before the page closes.
                    WeakReferenceMessenger.Default.Send(result);
                    await Close();
                }
                else throw new Exception("Unable to rename gift card. Try Again");
            }
            catch (Exception e)
            {
                string cancel = "OK";
                string title = "Rename Gift Card Error";
                string msg = string.Empty;
                if (e.Message != null) msg = e.Message;
                ShowAlert(title, msg, cancel);
            }
        }

        #endregion

        #region Close Icommand

        public ICommand CloseRenameGiftCardCommand { get; protected set; }

        private async Task CloseRenameGiftCardHandler()
        {
            await Close();
        }

        #endregion

        public class Parameters
        {
            public GiftCard GiftCard { get; set; }
        }
    }
}
