/*
 * Shared base for subscription screens: it builds the sign-up, cancel and edit-payment web
 * addresses from a service address read once in the constructor, and appends customer and theater
 * query parameters on request. Each URL builder adds the customer id and token only when an
 * account is logged in, so a logged-out user gets the bare address. The constructor also wires the
 * edit-payment, billing-history and FAQ commands, which subclasses inherit together with the FAQ
 * and program-name text.
 */
using System.Windows.Input;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Xamarin.Forms;
using Autofac;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class SubscriptionsBaseViewModel : TalvabexWebViewModel
    {
        /// <summary>
        /// Each base address already carries a "?mode=..." query, which is why the builders below
        /// append customer data with a leading "&amp;".
        /// </summary>
        private string EditPaymentUrl => $"{ServiceAddress}/subscriptions/mobile?mode=EditPayment";
        private string CancelSubscriptionUrl => $"{ServiceAddress}/subscriptions/mobile?mode=Cancel&enableMCLite=true";

        public string ServiceAddress { get; }

        public string SignUpUrl => $"{ServiceAddress}/subscriptions/mobile?mode=SignUp&scancc=1";

        /// <summary>
        /// ToUpper uses the current culture's casing rules.
        /// </summary>
        public string ProgramNameCaps => ProgramName.ToUpper();

        public string FAQTitle => "Questions?";
        public string FAQDetails => $"Still learning the ins and outs of what it means to be a {ProgramName} member? Get your questions answered in the {ProgramName} FAQ.";
        public string FAQButtonTitle => $"{ProgramNameCaps} FAQ";

        public SubscriptionsBaseViewModel(ILifetimeScope scope) : base(scope)
        {
            // Fetched once here; every URL property reads this stored value rather than asking
            // again.
            ServiceAddress = new CustomerClient().GetServiceAddressForCall();

            EditPaymentCommand = SetupAsyncCommand(EditPaymentHandler);
            ShowBillingHistoryCommand = SetupAsyncCommand(ShowBillingHistoryHandler);
            FaqSelectedCommand = new Command(FaqSelectedHandler);
        }

        /// <summary>
        /// Returns the customer query string parameters for MC data (customerId:token)
        /// </summary>
        /// <param name="append">If true, the result starts with "&amp;"; if false, with "?"</param>
        /// <returns>parameterized URL pseudo data safe string</returns>
        public string GetCustomerDataQueryStringParms(int customerId, bool append = true)
        {
            // For customer 42 with append true this gives "&customer_id=42&token=" followed by the
            // token passed through EscapeData; if either Token is null the value after "token=" is
            // empty.
            return $"{((append)?"&":"?")}customer_id={customerId}&token={AuthenticatedServiceClient.Token?.Token?.EscapeData()}";
        }

        /// <summary>
        /// Returns the theater query string parameter for MC data (theaterId)
        /// </summary>
        /// <param name="append">If true, the result starts with "&amp;"; if false, with "?"</param>
        /// <returns>parameterized URL pseudo data safe string</returns>
        public string GetSelectedTheaterQueryStringParm(bool append = true)
        {
            // With no selected theater nothing is appended, so callers can concatenate the result
            // unconditionally.
            if (MobileApp.Instance.SelectedTheater == null) return string.Empty;
            // With theater id 7 and append false this yields "?theater_id=7".
            return $"{((append)?"&":"?")}theater_id={MobileApp.Instance.SelectedTheater.Id}";
        }

        public string GetSignUpUrlWithCustomerQueryStringParms()
        {
            var url = SignUpUrl;

            // Logged out, the sign-up address goes out with only its mode and scancc parameters.
            if (Account.Instance.IsLoggedIn)
                url += GetCustomerDataQueryStringParms(Account.Instance.Customer.Id);

            return url;
        }

        public string GetCancelUrlWithCustomerQueryStringParms()
        {
            var url = CancelSubscriptionUrl;

            if (Account.Instance.IsLoggedIn)
                url += GetCustomerDataQueryStringParms(Account.Instance.Customer.Id);
            
            return url;
        }

        public string GetEditPaymentUrlWithCustomerQueryStringParms()
        {
            var url = EditPaymentUrl;

            if (Account.Instance.IsLoggedIn)
                url += GetCustomerDataQueryStringParms(Account.Instance.Customer.Id);
            
            return url;
        }

        public ICommand FaqSelectedCommand { get; protected set; }

        private void FaqSelectedHandler()
        {
            // Opens the FAQ list filtered to the Subscriptions category.
            this.Navigate<FAQListViewModel, FAQListViewModel.Parameters>(new FAQListViewModel.Parameters{Category = FAQListViewModel.FaqCategory.Subscriptions});
        }

       
    }
}
