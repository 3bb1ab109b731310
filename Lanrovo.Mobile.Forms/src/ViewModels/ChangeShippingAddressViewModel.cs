using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using Lanrovo.Framework.Enums;
using Lanrovo.Mobile.Forms.Validation;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Lanrovo.Web.Umbraco.Mobile.ApiModels.Validators;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    /// <summary>
    /// Edits the shipping address kept on the account (the one shipped rewards go to). Fields are
    /// checked as on the reward shipping form before the address is saved.
    /// </summary>
    public class ChangeShippingAddressViewModel : TalvabexViewModel, ICloseOnSignOut
    {
        private readonly List<ValidatableObject<string>> _validatableObjects = new List<ValidatableObject<string>>();
        private readonly ValidatableObject<string> _name = new ValidatableObject<string>();
        private readonly ValidatableObject<string> _addressLine1 = new ValidatableObject<string>();
        private readonly ValidatableObject<string> _addressLine2 = new ValidatableObject<string>();
        private readonly ValidatableObject<string> _city = new ValidatableObject<string>();
        private readonly ValidatableObject<string> _zipCode = new ValidatableObject<string>();
        private State _selectedState;

        public ChangeShippingAddressViewModel(ILifetimeScope scope) : base(scope)
        {
            Title = "Shipping Address";
            InAppMessagePageName = "ChangeShippingAddress";

            SaveShippingAddressCommand = SetupAsyncCommand(SaveShippingAddressHandler, commandCoordinatorScope: CommandCoordinatorScope.ViewModel);
            CancelCommand = SetupAsyncCommand(CloseAddress, commandCoordinatorScope: CommandCoordinatorScope.ViewModel);

            _validatableObjects.Add(Name);
            _validatableObjects.Add(AddressLine1);
            _validatableObjects.Add(AddressLine2);
            _validatableObjects.Add(City);
            _validatableObjects.Add(ZipCode);
        }

        public ValidatableObject<string> Name => _name;
        public ValidatableObject<string> AddressLine1 => _addressLine1;
        public ValidatableObject<string> AddressLine2 => _addressLine2;
        public ValidatableObject<string> City => _city;
        public ValidatableObject<string> ZipCode => _zipCode;

        /// <summary>
        /// One list for the page's life, so the picker finds the selected state in it.
        /// </summary>
        public List<State> ListOfUSStates { get; } = new StatesViewModel().StateList;

        public State SelectedState
        {
            get => _selectedState;
            set => SetProperty(ref _selectedState, value);
        }

        public ICommand SaveShippingAddressCommand { get; }

        public ICommand CancelCommand { get; }

        public override async Task Initialize()
        {
            await base.Initialize();
            await LoadShippingAddress();
        }

        private async Task LoadShippingAddress()
        {
            try
            {
                IsBusy = true;
                ShowProgress();

                var response = await new CustomerClient { UseCaching = false }.AddressAsync(Account.Instance.Customer.Id, AddressType.Shipping);
                var address = response?.Data;
                if (address != null)
                {
                    Name.Value = address.Name;
                    AddressLine1.Value = address.AddressLine1;
                    AddressLine2.Value = address.AddressLine2;
                    City.Value = address.City;
                    ZipCode.Value = address.Zip;
                    SelectedState = ListOfUSStates.FirstOrDefault(s => string.Equals(s.Code, address.State?.Trim(), StringComparison.OrdinalIgnoreCase));
                }
                else
                {
                    // A first address starts with the customer's name.
                    Name.Value = Account.Instance.CustomerFullName;
                }
            }
            catch (Exception e)
            {
                HandleException(e, "Shipping Address Retrieval Error", true, HandleExceptionType.ShowAlert);
            }
            finally
            {
                IsBusy = false;
                DismissProgress();
            }
        }

        private async Task SaveShippingAddressHandler()
        {
            if (!AreAllFieldsValid())
                return;

            try
            {
                IsBusy = true;
                ShowProgress();

                var address = new Address
                {
                    Name = Name.Value.Trim(),
                    AddressLine1 = AddressLine1.Value.Trim(),
                    AddressLine2 = AddressLine2.Value?.Trim(),
                    City = City.Value.Trim(),
                    State = SelectedState.Code,
                    Zip = ZipCode.Value.Trim(),
                    AddressType = AddressType.Shipping
                };

                var response = await new CustomerClient().UpdateAddress(address);
                DismissProgress();

                if (response?.Data == true)
                {
                    ShowAlert("Shipping Address", "Your shipping address has been updated.", "OK", async () => await CloseAddress());
                }
                else
                {
                    ShowAlert("Shipping Address Error", "Unable to save your shipping address. Please try again.");
                }
            }
            catch (Exception e)
            {
                HandleException(e, "Shipping Address Error", false, HandleExceptionType.ShowAlert);
            }
            finally
            {
                IsBusy = false;
                DismissProgress();
            }
        }

        /// <summary>
        /// The account hub opens this page modally.
        /// </summary>
        private Task CloseAddress() => InModalNavigation ? DismissModal() : Close();

        /// <summary>
        /// The reward shipping form's checks: full name, first address line, city and a 5-digit
        /// ZIP code; the second line is optional. The state comes from the picker and must be set.
        /// </summary>
        private bool AreAllFieldsValid()
        {
            foreach (var validatableObject in _validatableObjects)
            {
                validatableObject.ClearErrors();
            }

            AddFirstError(Name, ValidationType.FullName);
            AddFirstError(AddressLine1, ValidationType.Address1);
            AddFirstError(City, ValidationType.City);

            var zipResponse = Lanrovo.Web.Umbraco.Mobile.ApiModels.Validators.Validation.Validate(new ValidationRequest
            {
                Type = ValidationType.Zip,
                Object = ZipCode.Value?.Trim()
            });
            if (!zipResponse.IsValid)
            {
                ZipCode.AddError("Please enter a valid 5-digit ZIP code.");
            }

            var fieldsValid = _validatableObjects.All(x => x.IsValid);
            if (fieldsValid && SelectedState == null)
            {
                ShowAlert("Shipping Address", "Please select a state.");
                return false;
            }
            return fieldsValid;
        }

        /// <summary>
        /// Only the first message of a failing check is shown.
        /// </summary>
        private static void AddFirstError(ValidatableObject<string> field, ValidationType type)
        {
            // Fully qualified: inside this namespace "Validation" names Lanrovo.Mobile.Forms.Validation.
            var response = Lanrovo.Web.Umbraco.Mobile.ApiModels.Validators.Validation.Validate(new ValidationRequest
            {
                Type = type,
                Object = field.Value?.Trim()
            });
            if (!response.IsValid)
            {
                field.AddError(response.Messages[0]);
            }
        }
    }
}
