/*
 * Collects first name, last name, phone and email for a sweepstakes reward, then passes them on to
 * the review screen. Prepare deserializes the reward JSON. The constructor registers the four
 * ValidatableObject fields in one list so that validation can clear and count them together.
 * ContinueCommand checks each field with the shared loyalty validators. If any field fails, it
 * raises FailedValidation with the invalid fields; otherwise it serializes the reward and the
 * entry and navigates to review. Between Initialize and Stop the screen listens to the review
 * screen's static RewardRedeemed event and closes itself when a redemption succeeds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.Validation;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Lanrovo.Web.Umbraco.Mobile.ApiModels.Validators;
using Newtonsoft.Json;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class LoyaltySweepstakesViewModel : LoyaltyCustomerRewardBaseViewModel<LoyaltySweepstakesViewModel.Parameters>, ICloseOnSignOut
    {
        public class Parameters
        {
            public string RewardJson { get; set; }
        }

        /// <summary>
        /// Raised only from ContinueHandler, and only when it has subscribers. Reward_Redeemed
        /// removes all of them.
        /// </summary>
        public event EventHandler<FailedValidationEventArgs> FailedValidation;

        /// <summary>
        /// Holds first name, last name, phone and email, in that order, as added by the
        /// constructor. ValidatableObjects exposes the list read-only so the failed fields can be
        /// gathered from it.
        /// </summary>
        readonly List<ValidatableObject<string>> _validatableObjects = new List<ValidatableObject<string>>();
        public IReadOnlyList<ValidatableObject<string>> ValidatableObjects => _validatableObjects;

        readonly ValidatableObject<string> _firstName = new ValidatableObject<string>();
        public ValidatableObject<string> FirstName => _firstName;

        readonly ValidatableObject<string> _lastName = new ValidatableObject<string>();
        public ValidatableObject<string> LastName => _lastName;

        readonly ValidatableObject<string> _phoneNumber = new ValidatableObject<string>();
        public ValidatableObject<string> PhoneNumber => _phoneNumber;

        readonly ValidatableObject<string> _email = new ValidatableObject<string>();
        public ValidatableObject<string> Email => _email;

        public string RedeemLabel
        {
            get
            {
                // Pluralizes by count: RequiredPoints 1 gives "Redeem for 1 Point", while 0 or 250
                // give "Redeem for 0 Points" and "Redeem for 250 Points". It reads CustomerReward,
                // so it needs Prepare to have run.
                return $"Redeem for {CustomerReward.RequiredPoints} Point{(CustomerReward.RequiredPoints != 1 ? "s" : string.Empty)}";
            }
        }

        public LoyaltySweepstakesViewModel(ILifetimeScope scope) : base(scope)
        {
            ContinueCommand = SetupCommand(ContinueHandler);
            Title = "Sweepstakes Entry";

            // A field must be in this list to have its errors cleared and to be counted by
            // AreAllFieldsValid.
            _validatableObjects.Add(FirstName);
            _validatableObjects.Add(_lastName);
            _validatableObjects.Add(PhoneNumber);
            _validatableObjects.Add(Email);
        }

        public override void Prepare(Parameters parameters)
        {
            CustomerReward = JsonConvert.DeserializeObject<LoyaltyCustomerReward>(parameters.RewardJson);
            RaiseAllPropertiesChanged();
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            // Subscribing here and unsubscribing in Stop keeps the static event from referencing
            // this instance after the screen stops.
            LoyaltySweepstakesReviewViewModel.RewardRedeemed += Reward_Redeemed;
        }

        public override void Stop()
        {
            base.Stop();
            LoyaltySweepstakesReviewViewModel.RewardRedeemed -= Reward_Redeemed;
        }

        private void Reward_Redeemed(object sender, LoyaltyRedemptionResult e)
        {
            // Drops every FailedValidation subscriber before closing, so nothing handles
            // validation results on a screen that is going away.
            FailedValidation = null;
            Close();
        }

        public ICommand ContinueCommand { get; protected set; }

        /// <summary>
        /// Navigates to the review screen if all fields are valid
        /// </summary>
        private void ContinueHandler()
        {
            if (!AreAllFieldsValid())
            {
                if (FailedValidation != null)
                {
                    // Built only for the event payload. The errors themselves were already
                    // attached to the fields by AreAllFieldsValid.
                    var failedValidationRules = ValidatableObjects.Where(x => !x.IsValid).ToList();
                    FailedValidation(this, new FailedValidationEventArgs(failedValidationRules));
                }
            }
            else
            {
                // The raw Value strings are sent as entered. The review screen formats the phone
                // number for display.
                Navigate<LoyaltySweepstakesReviewViewModel, LoyaltySweepstakesReviewViewModel.Parameters>(new LoyaltySweepstakesReviewViewModel.Parameters
                {
                    RewardJson = JsonConvert.SerializeObject(CustomerReward),
                    SweepstakesEntryJson = JsonConvert.SerializeObject(new CustomerSweepstakesEntry { Email = Email.Value, FirstName = FirstName.Value, LastName = LastName.Value, PhoneNumber = PhoneNumber.Value })
                });
            }
        }
        /// <summary>
        /// First clears every field's previous errors so old messages do not linger. It then runs
        /// the four validators in a fixed order and attaches only the first message of each failing
        /// response. The result is true only when no field in the list reports IsValid as false.
        /// </summary>
        private bool AreAllFieldsValid()
        {
            ValidationResponse response;
            foreach (ValidatableObject<string> validatableObject in _validatableObjects)
            {
                validatableObject.ClearErrors();
            }

            // One request object serves all four checks. Type and Object are swapped before each
            // Validate call.
            var validationRequest = new ValidationRequest()
            {
                Type = Lanrovo.Web.Umbraco.Mobile.ApiModels.Validators.ValidationType.LoyaltyFirstName,
                Object = FirstName.Value,
            };

            response = Lanrovo.Web.Umbraco.Mobile.ApiModels.Validators.Validation.Validate(validationRequest);
            if (!response.IsValid)
            {
                FirstName.AddError(response.Messages[0]);
            }

            validationRequest.Type = Lanrovo.Web.Umbraco.Mobile.ApiModels.Validators.ValidationType.LoyaltyLastName;
            validationRequest.Object = LastName.Value;
            response = Lanrovo.Web.Umbraco.Mobile.ApiModels.Validators.Validation.Validate(validationRequest);
            if (!response.IsValid)
            {
                LastName.AddError(response.Messages[0]);
            }

            validationRequest.Type = Lanrovo.Web.Umbraco.Mobile.ApiModels.Validators.ValidationType.LoyaltyPhoneNumber;
            validationRequest.Object = PhoneNumber.Value;
            response = Lanrovo.Web.Umbraco.Mobile.ApiModels.Validators.Validation.Validate(validationRequest);
            if (!response.IsValid)
            {
                PhoneNumber.AddError(response.Messages[0]);
            }

            validationRequest.Type = Lanrovo.Web.Umbraco.Mobile.ApiModels.Validators.ValidationType.LoyaltyEmail;
            validationRequest.Object = Email.Value;
            response = Lanrovo.Web.Umbraco.Mobile.ApiModels.Validators.Validation.Validate(validationRequest);
            if (!response.IsValid)
            {
                Email.AddError(response.Messages[0]);
            }

            // Counts the invalid fields after all four checks. For example, a bad phone and a bad
            // email give a count of 2, so the method returns false.
            return _validatableObjects.Count(x => !x.IsValid) == 0;
        }

        /// <summary>
        /// Lets another view model open this screen through that view model's own navigation.
        /// </summary>
        public static void Show(TalvabexViewModel viewModel, Parameters parameters)
        {
            viewModel.Navigate<LoyaltySweepstakesViewModel, Parameters>(parameters);
        }
    }
}
