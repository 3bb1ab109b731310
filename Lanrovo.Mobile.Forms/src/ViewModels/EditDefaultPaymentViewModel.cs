using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using CommunityToolkit.Mvvm.Messaging;
using Lanrovo.Mobile.Forms.Messages;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.Validation;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Lanrovo.Web.Umbraco.Mobile.ApiModels.Validators;
using Newtonsoft.Json;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    /// <summary>
    /// Replaces or deletes the customer's default card. The saved card shows masked; focusing the
    /// number clears it (the page does that), and Save turns on once a full number and the expiry
    /// are entered. The card goes to the service encrypted: the card as JSON under a one-time AES
    /// key, the key and IV under the service's RSA public key (setting RsaPublicKey).
    /// </summary>
    public class EditDefaultPaymentViewModel : TalvabexViewModel, ICloseOnSignOut
    {
        private const string UnknownCardType = "unknown";

        private readonly ValidatableObject<string> _billingZipCode = new ValidatableObject<string>();
        private readonly ValidatableObject<string> _cardSecurityCode = new ValidatableObject<string>();
        private PaymentMethod _defaultPaymentMethod = new PaymentMethod();
        private bool _hasSavedCard;
        private string _cardType = UnknownCardType;
        private string _creditCardNumber = string.Empty;
        private string _creditCardErrorMessage = string.Empty;
        private string _selectedExpireMonth;
        private string _selectedExpireYear;

        public EditDefaultPaymentViewModel(ILifetimeScope scope) : base(scope)
        {
            Title = "Default Payment Method";
            InAppMessagePageName = "EditDefaultPayment";

            ListOfMonths = Enumerable.Range(1, 12).Select(m => m.ToString("00", CultureInfo.InvariantCulture)).ToList();
            CCExpirationYears = Enumerable.Range(DateTime.Today.Year, 11).Select(y => y.ToString(CultureInfo.InvariantCulture)).ToList();

            UpdatePaymentCommand = SetupAsyncCommand(UpdatePaymentHandler, commandCoordinatorScope: CommandCoordinatorScope.ViewModel);
            DeletePaymentCommand = SetupCommand(DeletePaymentHandler, commandCoordinatorScope: CommandCoordinatorScope.ViewModel);
            CancelCommand = SetupAsyncCommand(() => Close(), commandCoordinatorScope: CommandCoordinatorScope.ViewModel);
        }

        #region Card brands
        // The card logos are drawn from these brand names.
        public string VISA => "VISA";
        public string MASTER => "MASTERCARD";
        public string DISCOVER => "DISCOVER";
        public string AMX => "AMERICANEXPRESS";
        #endregion

        #region Fields
        /// <summary>
        /// The saved card as loaded. The page empties CardNumberMasked when the number is focused,
        /// which means a new number is being entered.
        /// </summary>
        public PaymentMethod DefaultPaymentMethod
        {
            get => _defaultPaymentMethod;
            private set => SetProperty(ref _defaultPaymentMethod, value);
        }

        /// <summary>
        /// The brand the number belongs to, or "unknown"; never null, because the page reads it on
        /// every change.
        /// </summary>
        public string CardType
        {
            get => _cardType;
            set => SetProperty(ref _cardType, string.IsNullOrWhiteSpace(value) ? UnknownCardType : value);
        }

        /// <summary>
        /// What the number entry shows: the masked saved card, or what the customer types. Never
        /// null, because the page reads its length on every change.
        /// </summary>
        public string CreditCardNumber
        {
            get => _creditCardNumber;
            set
            {
                if (!SetProperty(ref _creditCardNumber, value ?? string.Empty))
                    return;

                if (!IsShowingSavedCard)
                {
                    var digits = Digits(_creditCardNumber);
                    CardType = digits.Length < 4 ? UnknownCardType : GetCardType(digits);
                }
                CreditCardErrorMessage = string.Empty;
                RaisePropertyChanged(nameof(IsSaveButtonEnabled));
            }
        }

        /// <summary>
        /// Shown under the number entry; empty when the number is fine.
        /// </summary>
        public string CreditCardErrorMessage
        {
            get => _creditCardErrorMessage;
            set => SetProperty(ref _creditCardErrorMessage, value ?? string.Empty);
        }

        /// <summary>
        /// "01" to "12".
        /// </summary>
        public List<string> ListOfMonths { get; }

        public string SelectedExpireMonth
        {
            get => _selectedExpireMonth;
            set
            {
                if (SetProperty(ref _selectedExpireMonth, value))
                    RaisePropertyChanged(nameof(IsSaveButtonEnabled));
            }
        }

        /// <summary>
        /// This year and the ten after it.
        /// </summary>
        public List<string> CCExpirationYears { get; }

        public string SelectedExpireYear
        {
            get => _selectedExpireYear;
            set
            {
                if (SetProperty(ref _selectedExpireYear, value))
                    RaisePropertyChanged(nameof(IsSaveButtonEnabled));
            }
        }

        public ValidatableObject<string> BillingZipCode => _billingZipCode;

        public ValidatableObject<string> CardSecurityCode => _cardSecurityCode;

        /// <summary>
        /// On once a new number of card length and the expiry are entered; the ZIP code and
        /// security code are checked on Save.
        /// </summary>
        public bool IsSaveButtonEnabled
        {
            get
            {
                var length = Digits(CreditCardNumber).Length;
                return !IsBusy
                    && !IsShowingSavedCard
                    && length >= 13 && length <= 19
                    && !string.IsNullOrEmpty(SelectedExpireMonth)
                    && !string.IsNullOrEmpty(SelectedExpireYear);
            }
        }

        private bool IsShowingSavedCard => !string.IsNullOrWhiteSpace(DefaultPaymentMethod?.CardNumberMasked);
        #endregion

        #region Life cycle
        public override async Task Initialize()
        {
            await base.Initialize();
            await LoadPaymentMethod();
        }

        private async Task LoadPaymentMethod()
        {
            try
            {
                IsBusy = true;
                ShowProgress();

                var response = await new CustomerClient { UseCaching = false }.GetPaymentMethod(Account.Instance.Customer.Id);
                var paymentMethod = response?.Data ?? new PaymentMethod();
                _hasSavedCard = !string.IsNullOrWhiteSpace(paymentMethod.CardNumberMasked);

                // The card is set before the number, so the masked number is not read as typed
                // digits.
                DefaultPaymentMethod = paymentMethod;
                CardType = _hasSavedCard ? paymentMethod.CardType : UnknownCardType;
                CreditCardNumber = paymentMethod.CardNumberMasked ?? string.Empty;
                if (paymentMethod.ExpirationMonth >= 1 && paymentMethod.ExpirationMonth <= 12)
                {
                    SelectedExpireMonth = paymentMethod.ExpirationMonth.ToString("00", CultureInfo.InvariantCulture);
                }
                var year = paymentMethod.ExpirationYear.ToString(CultureInfo.InvariantCulture);
                if (CCExpirationYears.Contains(year))
                {
                    SelectedExpireYear = year;
                }
                BillingZipCode.Value = paymentMethod.BillingZipCode;
            }
            catch (Exception ex)
            {
                HandleException(ex, "Payment Method Error", true);
            }
            finally
            {
                IsBusy = false;
                DismissProgress();
                RaisePropertyChanged(nameof(IsSaveButtonEnabled));
            }
        }
        #endregion

        #region Save
        public ICommand UpdatePaymentCommand { get; }

        private async Task UpdatePaymentHandler()
        {
            if (!IsSaveButtonEnabled || !AreAllFieldsValid(out var cardNumber, out var cardType, out var month, out var year))
                return;

            var publicKey = MobileApp.Instance.Settings.RsaPublicKey;
            if (string.IsNullOrWhiteSpace(publicKey))
            {
                ShowAlert("Payment Method Error", "Saving a card is not available right now. Please try again later.");
                return;
            }

            try
            {
                IsBusy = true;
                RaisePropertyChanged(nameof(IsSaveButtonEnabled));
                ShowProgress();

                var paymentMethod = new PaymentMethod
                {
                    CustomerId = Account.Instance.Customer.Id,
                    CardType = cardType,
                    CardNumber = cardNumber,
                    CardNumberMasked = new string('*', cardNumber.Length - 4) + cardNumber.Substring(cardNumber.Length - 4),
                    ExpirationMonth = month,
                    ExpirationYear = year,
                    BillingZipCode = BillingZipCode.Value.Trim(),
                    CardSecurityCode = CardSecurityCode.Value.Trim()
                };

                var response = await new CustomerClient().UpdatePaymentMethod(EncryptPaymentMethod(paymentMethod, publicKey));
                DismissProgress();

                if (response?.Data == true)
                {
                    WeakReferenceMessenger.Default.Send(new PaymentMethodUpdatedMessage());
                    ShowAlert("Payment Method Saved", "Your default payment method has been updated.", "OK", () => Close());
                }
                else
                {
                    ShowAlert("Payment Method Error", "Unable to save your card. Please check the card details and try again.");
                }
            }
            catch (Exception ex)
            {
                HandleException(ex, "Payment Method Error");
            }
            finally
            {
                IsBusy = false;
                DismissProgress();
                RaisePropertyChanged(nameof(IsSaveButtonEnabled));
            }
        }

        /// <summary>
        /// Checks every field and marks each that fails; the card number's message shows under
        /// its entry, an expired date as an alert.
        /// </summary>
        private bool AreAllFieldsValid(out string cardNumber, out string cardType, out int month, out int year)
        {
            BillingZipCode.ClearErrors();
            CardSecurityCode.ClearErrors();
            CreditCardErrorMessage = string.Empty;

            cardNumber = Digits(CreditCardNumber);
            cardType = GetCardType(cardNumber);
            var isValid = true;

            if (cardType == UnknownCardType || !PassesLuhnCheck(cardNumber))
            {
                CreditCardErrorMessage = "Please enter a valid Visa, Mastercard, Discover or American Express card number.";
                isValid = false;
            }
            else
            {
                CardType = cardType;
            }

            var securityCode = CardSecurityCode.Value?.Trim() ?? string.Empty;
            var securityCodeLength = cardType == AMX ? 4 : 3;
            if (securityCode.Length != securityCodeLength || !securityCode.All(char.IsDigit))
            {
                CardSecurityCode.AddError($"Please enter the {securityCodeLength}-digit security code.");
                isValid = false;
            }

            // Fully qualified: inside this namespace "Validation" names Lanrovo.Mobile.Forms.Validation.
            var zipResponse = Lanrovo.Web.Umbraco.Mobile.ApiModels.Validators.Validation.Validate(new ValidationRequest
            {
                Type = ValidationType.Zip,
                Object = BillingZipCode.Value?.Trim()
            });
            if (!zipResponse.IsValid)
            {
                BillingZipCode.AddError("Please enter a valid 5-digit ZIP code.");
                isValid = false;
            }

            month = int.Parse(SelectedExpireMonth, CultureInfo.InvariantCulture);
            year = int.Parse(SelectedExpireYear, CultureInfo.InvariantCulture);
            if (new DateTime(year, month, 1) < new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1))
            {
                ShowAlert("Payment Method Error", "This card has expired. Please check the expiration date.");
                isValid = false;
            }

            return isValid;
        }

        private TalvabexEncryptedPayload EncryptPaymentMethod(PaymentMethod paymentMethod, string publicKeyXml)
        {
            var crypto = Scope.Resolve<ILanrovoCrypto>();
            var publicKey = crypto.GetRsaPublicKey(publicKeyXml);

            using (var aes = Aes.Create())
            {
                aes.KeySize = 256;
                aes.GenerateKey();
                aes.GenerateIV();

                return new TalvabexEncryptedPayload
                {
                    Key1 = crypto.RsaEncrypt(Convert.ToBase64String(aes.Key), publicKey),
                    Key2 = crypto.RsaEncrypt(Convert.ToBase64String(aes.IV), publicKey),
                    Payload = crypto.AesEncrypt(JsonConvert.SerializeObject(paymentMethod), aes.Key, aes.IV)
                };
            }
        }
        #endregion

        #region Delete and cancel
        public ICommand DeletePaymentCommand { get; }

        private void DeletePaymentHandler()
        {
            if (!_hasSavedCard)
            {
                ShowAlert("Delete Card", "You don't have a saved card to delete.");
                return;
            }

            ShowConfirmationAlert("Delete Card", "Remove this card from your account?", "Delete", "Cancel", async () => await DeletePayment());
        }

        private async Task DeletePayment()
        {
            try
            {
                IsBusy = true;
                ShowProgress();

                var response = await new CustomerClient().DeletePaymentMethod(Account.Instance.Customer.Id);
                DismissProgress();

                if (response?.Data == true)
                {
                    _hasSavedCard = false;
                    WeakReferenceMessenger.Default.Send(new PaymentMethodUpdatedMessage());
                    await Close();
                }
                else
                {
                    ShowAlert("Delete Card", "Unable to delete your card. Please try again.");
                }
            }
            catch (Exception ex)
            {
                HandleException(ex, "Delete Card Error");
            }
            finally
            {
                IsBusy = false;
                DismissProgress();
            }
        }

        public ICommand CancelCommand { get; }
        #endregion

        #region Card number helpers
        private static string Digits(string value) => new string((value ?? string.Empty).Where(char.IsDigit).ToArray());

        /// <summary>
        /// The brand by the number's leading digits, as the logos know them; "unknown" for any
        /// other card.
        /// </summary>
        private static string GetCardType(string digits)
        {
            if (digits.Length < 2)
                return UnknownCardType;

            if (digits.StartsWith("4"))
                return "VISA";

            var two = int.Parse(digits.Substring(0, 2), CultureInfo.InvariantCulture);
            if (two >= 51 && two <= 55)
                return "MASTERCARD";
            if (digits.Length >= 4)
            {
                var four = int.Parse(digits.Substring(0, 4), CultureInfo.InvariantCulture);
                if (four >= 2221 && four <= 2720)
                    return "MASTERCARD";
            }

            if (two == 34 || two == 37)
                return "AMERICANEXPRESS";

            if (digits.StartsWith("6011") || digits.StartsWith("65"))
                return "DISCOVER";
            if (digits.Length >= 3)
            {
                var three = int.Parse(digits.Substring(0, 3), CultureInfo.InvariantCulture);
                if (three >= 644 && three <= 649)
                    return "DISCOVER";
            }
            if (digits.Length >= 6)
            {
                var six = int.Parse(digits.Substring(0, 6), CultureInfo.InvariantCulture);
                if (six >= 622126 && six <= 622925)
                    return "DISCOVER";
            }

            return UnknownCardType;
        }

        private static bool PassesLuhnCheck(string digits)
        {
            var sum = 0;
            var doubleIt = false;
            for (var i = digits.Length - 1; i >= 0; i--)
            {
                var digit = digits[i] - '0';
                if (doubleIt)
                {
                    digit *= 2;
                    if (digit > 9)
                        digit -= 9;
                }
                sum += digit;
                doubleIt = !doubleIt;
            }
            return digits.Length > 0 && sum % 10 == 0;
        }
        #endregion
    }
}
