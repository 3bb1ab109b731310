/*
 * Exposes the current account's payment error description, read once when the view model is
 * constructed.
 */
using Autofac;

namespace Lanrovo.Mobile.Forms.ViewModels
{
	public class FailedSubscriptionPaymentViewModel : SubscriptionsBaseViewModel
	{
		public string PaymentErrorDesc {get;}

		public FailedSubscriptionPaymentViewModel(ILifetimeScope scope) : base(scope)
		{
			PaymentErrorDesc = Account.Instance.CustomerAcctStatus.PaymentErrorDesc;
		}		
	}
}
