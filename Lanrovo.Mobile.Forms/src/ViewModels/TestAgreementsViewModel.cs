/*
 * Backs a test screen that shows when the app's terms and privacy policy last changed and when the
 * signed-in customer last agreed to each, and lets a tester overwrite those agreement dates.
 * Initialize copies the customer's stored dates into two validatable fields. The update command
 * validates both fields, writes them onto Account.Instance.Customer and saves the customer token.
 * The read-only properties query Account.Instance on every access and return empty strings when
 * nobody is signed in.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Lanrovo.Mobile.Forms.Validation;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.ViewModels 
{ 
	public class TestAgreementsViewModel : TalvabexViewModel 
	{ 
        public string AppTermsConditionsLastModified
        {
            get
            {
                // "d" is the current culture's short date pattern. A missing setting shows "Not
                // Specified".
                return MobileApp.Instance.Settings.AppTermsConditionsLastModified.HasValue ? MobileApp.Instance.Settings.AppTermsConditionsLastModified.Value.ToString("d") : "Not Specified";
            }
        }
        

        public string PrivacyPolicyLastModified
        {
            get
            {
                return MobileApp.Instance.Settings.PrivacyPolicyLastModified.HasValue ? MobileApp.Instance.Settings.PrivacyPolicyLastModified.Value.ToString("d") : "Not Specified";
            }
        }

        public bool SignedIn
        {
            get
            {
                return Account.Instance.IsLoggedIn;
            }
        }

        public bool NotSignedIn
        {
            get
            {
                return !Account.Instance.IsLoggedIn;
            }
        }

        public string Username
        {
            get
            {
                return Account.Instance.IsLoggedIn ? Account.Instance.UserName : String.Empty;
            }
        }

        public string TermsLastAgreedDate
        {
            get
            {
                // Read-only display of the stored date; the editable copy is TermsLastAgreeDate
                // below.
                return Account.Instance.IsLoggedIn ? (Account.Instance.Customer.TermsDateUpdated.HasValue ? Account.Instance.Customer.TermsDateUpdated.Value.ToString("d") : string.Empty) : string.Empty;
            }
        }

        public string PolicyLastAgreedDate
        {
            get
            {
                return Account.Instance.IsLoggedIn ? (Account.Instance.Customer.PolicyDateUpdated.HasValue ? Account.Instance.Customer.PolicyDateUpdated.Value.ToString("d") : string.Empty) : string.Empty;
            }
        }

        public ValidatableObject<string> TermsLastAgreeDate
        {
            get
            {
                return _termsLastAgreeDate;
            }
        }

        public ValidatableObject<string> PolicyLastAgreeDate
        {
            get
            {
                return _policyLastAgreeDate;
            }
        }

        private ValidatableObject<string> _termsLastAgreeDate = new ValidatableObject<string>();
        private ValidatableObject<string> _policyLastAgreeDate = new ValidatableObject<string>();

		public TestAgreementsViewModel(Autofac.ILifetimeScope scope) : base(scope)
		{
            UpdateCustomerAgreementDates = SetupAsyncCommand(new Func<Task>(UpdateCustomerAgreementDatesHandler), true);
        }

		public override async Task Initialize()
		{
			await base.Initialize();

            if (Account.Instance.IsLoggedIn)
            {
                // Runs only when signed in. A missing date becomes an empty string in the editable
                // field.
                TermsLastAgreeDate.Value = Account.Instance.Customer.TermsDateUpdated.HasValue ? Account.Instance.Customer.TermsDateUpdated.Value.ToString("d") : string.Empty;
                PolicyLastAgreeDate.Value = Account.Instance.Customer.PolicyDateUpdated.HasValue ? Account.Instance.Customer.PolicyDateUpdated.Value.ToString("d") : string.Empty;
            }
        }

        private bool DatesAreValid()
        {
            // Errors are cleared first so a field fixed since the last attempt no longer shows its
            // old message.
            TermsLastAgreeDate.ClearErrors();
            PolicyLastAgreeDate.ClearErrors();
            
            if (!TermsLastAgreeDate.Value.IsValidDateTime())
            {
                TermsLastAgreeDate.AddError("Invalid date.");
            }
            // Both fields are checked independently, so the tester sees errors on every invalid
            // field at once, not just the first.
            if (!PolicyLastAgreeDate.Value.IsValidDateTime())
            {
                PolicyLastAgreeDate.AddError("Invalid date.");
            }
            return TermsLastAgreeDate.IsValid && PolicyLastAgreeDate.IsValid;
        }

        /// <summary>
        /// Built in the constructor from UpdateCustomerAgreementDatesHandler through
        /// SetupAsyncCommand.
        /// </summary>
        public ICommand UpdateCustomerAgreementDates { get; protected set; }
        private async Task UpdateCustomerAgreementDatesHandler()
        {
            // Because of &&, DatesAreValid is skipped when signed out, so nothing is validated or
            // saved then.
            if (Account.Instance.IsLoggedIn && DatesAreValid())
            {
                // Both dates are assigned before the single SaveCustomerToken call, so they are
                // persisted together.
                Account.Instance.Customer.PolicyDateUpdated = PolicyLastAgreeDate.Value.ToDateTime();
                Account.Instance.Customer.TermsDateUpdated = TermsLastAgreeDate.Value.ToDateTime();

                await Account.Instance.SaveCustomerToken();

                ShowToast("Customer agreement dates updated...");
            }
        }
    }
}
