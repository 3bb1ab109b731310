/*
 * Collects and validates the shipping address for a shippable loyalty reward, then hands it to the
 * review screen. Prepare deserializes the reward. Initialize subscribes to the review screen's
 * static RewardRedeemed event and loads the customer's saved shipping address into both the
 * Address model and the five validatable field wrappers. The Continue command validates those
 * wrappers and raises FailedValidation with the invalid ones; on success it copies their values
 * back into the Address and navigates to review with the reward, address and save flag. A
 * successful redemption closes this screen, and Stop removes the event subscription.
 */
using Autofac;
using Lanrovo.Framework.Enums;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.Validation;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Lanrovo.Web.Umbraco.Mobile.ApiModels.Validators;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class LoyaltyShippingAddressViewModel : LoyaltyCustomerRewardBaseViewModel<LoyaltyShippingAddressViewModel.Parameters>, ICloseOnSignOut
    {
        /// <summary>
        /// Holds the five field wrappers, filled in the constructor. Validation clears and checks
        /// them as a group, and the failed-validation event reports from this list.
        /// </summary>
        private List<ValidatableObject<string>> _validatableObjects = new List<ValidatableObject<string>>();
        public event EventHandler<FailedValidationEventArgs> FailedValidation;
        public IReadOnlyList<ValidatableObject<string>> ValidatableObjects => _validatableObjects;

        private State _selectedState;
        private bool _saveShippingAddress;
        /// <summary>
        /// Starts as an empty address so that State and the other readers have an object before the
        /// saved address loads.
        /// </summary>
        private Address _shippingAddress = new Address();
        private ValidatableObject<string> _name = new ValidatableObject<string>();
        private ValidatableObject<string> _addressLine1 = new ValidatableObject<string>();
        private ValidatableObject<string> _addressLine2 = new ValidatableObject<string>();
        private ValidatableObject<string> _city = new ValidatableObject<string>();
        private ValidatableObject<string> _postalCode = new ValidatableObject<string>();

        public Address ShippingAddress
        {
            get { return _shippingAddress; }
            set { SetProperty(ref _shippingAddress, value); }
        }

        public ValidatableObject<string> Name => _name;
        public ValidatableObject<string> AddressLine1 => _addressLine1;
        public ValidatableObject<string> AddressLine2 => _addressLine2;
        public ValidatableObject<string> City => _city;
        public ValidatableObject<string> PostalCode => _postalCode;

        /// <summary>
        /// Reads and writes ShippingAddress.State directly and upper-cases on write, so the address
        /// sent to review carries the chosen code.
        /// </summary>
        public string State
        {

            get { return ShippingAddress.State; }
            set
            {
                ShippingAddress.State = value.ToUpper();
                RaisePropertyChanged("State");
            }
        }

        public string StateName
        {
            get
            {
                if (SelectedState == null) return "";
                return SelectedState.Name;
            }
        }

        /// <summary>
        /// Each read creates a new StatesViewModel and takes its StateList.
        /// </summary>
        public List<State> StateList => new StatesViewModel().StateList;

        public State SelectedState
        {
            get => _selectedState;
            set
            {
                // Setting a state also writes its code into State, which raises its own change,
                // before SelectedState and StateName are raised.
                _selectedState = value;
                State = _selectedState.Code;

                RaisePropertyChanged("SelectedState");
                RaisePropertyChanged("StateName");
            }
        }

        public int SelectedRow
        {
            get
            {
                // Gives the index of the current State code in StateList for a picker row. A code
                // not in the list, such as an empty one, makes FindIndex return -1, which becomes
                // 0, the first row.
                var i = StateList.FindIndex(delegate (State x) { return x.Code == State; });
                if (i < 0)
                    i = 0;
                return i;
            }
        }

        public bool SaveShippingAddress
        {
            get { return _saveShippingAddress; }
            set { SetProperty(ref _saveShippingAddress, value); }
        }

        public string ShippingRedeemLabel
        {
            // Example: 1 required point gives "Redeem for 1 Point" and 250 gives "Redeem for 250
            // Points". Any value other than 1, zero included, takes the plural.
            get { return $"Redeem for {CustomerReward.RequiredPoints} Point{(CustomerReward.RequiredPoints != 1 ? "s" : string.Empty)}"; }
        }

        public LoyaltyShippingAddressViewModel(ILifetimeScope scope) : base(scope)
        {
            ContinueCommand = SetupAsyncCommand(ContinueHandler, commandCoordinatorScope: CommandCoordinatorScope.ViewModel);

            Title = "Address";

            // The order added here is the order in which invalid fields are listed in
            // FailedValidation.
            _validatableObjects.Add(Name);
            _validatableObjects.Add(AddressLine1);
            _validatableObjects.Add(AddressLine2);
            _validatableObjects.Add(City);
            _validatableObjects.Add(PostalCode);
        }

        public override void Prepare(Parameters parameter)
        {
            CustomerReward = JsonConvert.DeserializeObject<LoyaltyCustomerReward>(parameter.RewardJson);
            // Raises every property change so the redeem label and other bindings read the newly
            // deserialized reward.
            RaiseAllPropertiesChanged(); ;
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            // The event is static, so this subscription is paired with the removal in Stop; a
            // handler left attached would keep this instance reachable from the event.
            LoyaltyShippingReviewViewModel.RewardRedeemed += Reward_Redeemed;

            await LoadShippingAddress();
        }

        public override void Stop()
        {
            base.Stop();

            LoyaltyShippingReviewViewModel.RewardRedeemed -= Reward_Redeemed;
        }

        private void Reward_Redeemed(object sender, LoyaltyRedemptionResult e)
        {
            // Drops every FailedValidation handler before closing, so no view handler runs after a
            // redemption.
            FailedValidation = null;
            Close();
        }

        public async Task LoadShippingAddress()
        {
            try
            {
                IsBusy = true;
                ShowProgress();
                // Loads the customer's saved shipping address. Without one, a fresh shipping-type
                // Address is used and the fields stay empty.
                var addressResponse = await new CustomerClient().AddressAsync(Account.Instance.Customer.Id, AddressType.Shipping);
                if (addressResponse.Data != null)
                {
                    ShippingAddress = addressResponse.Data;
                    ShippingAddress.AddressType = AddressType.Shipping;
                    // Matches the saved code to a state and falls back to the first list entry;
                    // the setter then rewrites State from that entry's code.
                    SelectedState = StateList.FirstOrDefault(s => s.Code == State) ?? StateList.First();
                    Name.Value = ShippingAddress.Name;
                    AddressLine1.Value = ShippingAddress.AddressLine1;
                    AddressLine2.Value = ShippingAddress.AddressLine2;
                    City.Value = ShippingAddress.City;
                    PostalCode.Value = ShippingAddress.Zip;
                }
                else
                {
                    ShippingAddress = new Address { AddressType = AddressType.Shipping };
                }
                // Set only after a successful load; the error path leaves it unchanged.
                IsInitialized = true;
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

        public ICommand ContinueCommand { get; protected set; }
        private async Task ContinueHandler()
        {
            try
            {
                IsBusy = true;

                // Invalid input returns before ShippingAddress is touched, so the model keeps its
                // earlier values. The list of invalid fields is built only when a handler is
                // attached.
                if (!AreAllFieldsValid())
                {
                    if(FailedValidation != null)
                    {
                        var failedValidations = ValidatableObjects.Where(x => !x.IsValid).ToList();
                        FailedValidation?.Invoke(this, new FailedValidationEventArgs(failedValidations));
                    }
                    return;
                }

                // The field wrappers are copied into the model only after validation passes; State
                // is already on the model through its setter.
                ShippingAddress.Name = Name.Value;
                ShippingAddress.AddressLine1 = AddressLine1.Value;
                ShippingAddress.AddressLine2 = AddressLine2.Value;
                ShippingAddress.City = City.Value;
                ShippingAddress.Zip = PostalCode.Value;

                // Review receives JSON copies of the reward and address plus the save flag, and
                // redeems from those copies, not from this view model.
                await Navigate<LoyaltyShippingReviewViewModel, LoyaltyShippingReviewViewModel.Parameters>(
                    new LoyaltyShippingReviewViewModel.Parameters
                    {
                        RewardJson = JsonConvert.SerializeObject(CustomerReward),
                        ShippingAddressJson = JsonConvert.SerializeObject(ShippingAddress),
                        SaveAddress = SaveShippingAddress
                    },
                    true);
            }
            catch (Exception e)
            {
                HandleException(e, "Register Error", false, HandleExceptionType.ShowAlert);
            }
            finally
            {
                IsBusy = false;
            }
        }

        private bool AreAllFieldsValid()
        {
            // Old errors are cleared first so that a field fixed since the last attempt becomes
            // valid again.
            foreach (var validatableObject in _validatableObjects)
            {
                validatableObject.ClearErrors();
            }

            //validate Full Name
            var nameValidation = new ValidationRequest
            {
                Type = ValidationType.FullName,
                Object = Name.Value
            };

            var firstNameResponse = Lanrovo.Web.Umbraco.Mobile.ApiModels.Validators.Validation.Validate(nameValidation);
            if (!firstNameResponse.IsValid)
            {
                Name.AddError(firstNameResponse.Messages[0]);
            }


            //validate Address Line 1
            var addressLine1Validation = new ValidationRequest
            {
                Type = ValidationType.Address1,
                Object = AddressLine1.Value
            };

            var addressLine1Response = Lanrovo.Web.Umbraco.Mobile.ApiModels.Validators.Validation.Validate(addressLine1Validation);
            if (!addressLine1Response.IsValid)
            {
                AddressLine1.AddError(addressLine1Response.Messages[0]);
            }
            //validate Address Line 2 (optional)

            //validate City
            var cityValidation = new ValidationRequest
            {
                Type = ValidationType.City,
                Object = City.Value
            };

            var cityResponse = Lanrovo.Web.Umbraco.Mobile.ApiModels.Validators.Validation.Validate(cityValidation);
            if (!cityResponse.IsValid)
            {
                City.AddError(cityResponse.Messages[0]);
            }

            //validate Zip
            var zipValidation = new ValidationRequest
            {
                Type = ValidationType.Zip,
                Object = PostalCode.Value
            };

            var postalResponse = Lanrovo.Web.Umbraco.Mobile.ApiModels.Validators.Validation.Validate(zipValidation);
            if (!postalResponse.IsValid)
            {
                // The zip error uses this fixed text instead of the validator's message.
                PostalCode.AddError("Please enter a valid 5-digit ZIP code.");
            }

            // Returns true only when no wrapper in the list reports an error after the checks
            // above.
            return _validatableObjects.Where(x => !x.IsValid).Count() == 0;
        }

        /// <summary>
        /// Static entry point for other screens; the navigation task is not awaited here.
        /// </summary>
        public static void Show(TalvabexViewModel viewModel, LoyaltyShippingAddressViewModel.Parameters parameters)
        {
            viewModel.Navigate<LoyaltyShippingAddressViewModel, LoyaltyShippingAddressViewModel.Parameters>(parameters, true);
        }

        public class Parameters
        {
            public string RewardJson { get; set; }
        }
    }
}
