/*
 * Takes a store credit through Prepare, shows its refund details, and runs two commands that the
 * constructor sets up. The refund command builds a request from the account's customer id and the
 * credit's original confirmation number, and sends it through CustomerClient. It then shows a
 * success alert or sets DidRefundFail. The dial command opens the phone dialer on the configured
 * customer-service number. The refund handler also reads _storeCredit, so it needs Prepare to have
 * run first.
 */
using Autofac;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiClients.Extensions;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;

namespace Lanrovo.Mobile.Forms.ViewModels
{
	/// <summary>
	/// Reviews a store-credit refund to the original card, sends it, and offers a customer-service
	/// call.
	/// </summary>
	public class StoreCreditRefundVerifyViewModel : TalvabexViewModel<StoreCreditRefundVerifyViewModel.Paramters>
	{
		StoreCredit _storeCredit;

		/// <summary>
		/// These properties read _storeCredit, which stays null until Prepare runs.
		/// </summary>
		public decimal RefundAmount => _storeCredit.Amount;
		public string Last4DigitsPayment => _storeCredit.CardNumber.Right(4);
		/// <summary>
		/// Joins the vanity and numeric forms; for example, vanity "X" and number "1-2" give "X
		/// (1-2)".
		/// </summary>
		public string CSPhoneNumberLabel => MobileApp.Instance.Settings.CSPhoneNumberVanity + " (" + MobileApp.Instance.Settings.CSPhoneNumber + ")";
		public string RefundToOriginalDescription => _storeCredit.RefundToOriginalDescription;
		public string RefundProcessingInfo => _storeCredit.RefundProcessingInfo;
		public string RefundErrorNotificationMessage => _storeCredit.RefundErrorNotificationMessage;

		/// <summary>
		/// Set to true by the refund handler both when the response reports a failed refund and
		/// when an exception is thrown.
		/// </summary>
		bool _didRefundFail;
		public bool DidRefundFail
		{
			get => _didRefundFail;
			set
			{
				if (_didRefundFail == value)
				{
					return;
				}

				SetProperty(ref _didRefundFail, value);
			}
		}

		ICommand _refundStoreCreditCommand;
		public ICommand RefundStoreCreditCommand
		{
			get => _refundStoreCreditCommand;
			protected set
			{
				if (Equals(_refundStoreCreditCommand, value))
				{
					return;
				}

				// The field is assigned directly, so the change notification is raised by hand on
				// the next line.
				_refundStoreCreditCommand = value;

				RaisePropertyChanged(nameof(RefundStoreCreditCommand));
			}
		}
		private async Task RefundStoreCreditHandler()
		{
			try
			{
				var client = new CustomerClient();
				// Any exception in this block, including one from Convert.ToInt32 or from the
				// client call, reaches the catch below and sets the failure flag.
				RefundStoreCreditRequest request = new RefundStoreCreditRequest
				{
					CustomerId = Convert.ToInt32(Account.Instance.CustomerID),
					OriginalTransactionConfirmationNumber = _storeCredit.OriginalTransactionConfirmationNumber
				};

				BaseResponse<RefundStoreCreditPostConfirmation> response = await client.RefundStoreCreditToOriginalPayment(request);

				// A declined refund returns normally with DidRefundFail set. Only thrown
				// exceptions propagate.
				if (response.Data.IsRefundSuccessfull)
				{
					ShowAlert("Refund Success", "Refund successful! Should now navigate to confirmation screen.", "OK");
				}
				else
				{
					DidRefundFail = true; 
					MobileApp.Instance.TraceError(nameof(StoreCreditRefundVerifyViewModel), "Refund failed.");
				}
			}
			catch (Exception)
			{
				// The failure flag is set before rethrowing, so the failed state shows even when
				// the exception escapes the command.
				DidRefundFail = true;

				throw;
			}
		}


		ICommand _dialCusomterServiceCommand;
		public ICommand DialCusomterServiceCommand
		{
			get => _dialCusomterServiceCommand;
			protected set
			{
				if (Equals(_dialCusomterServiceCommand, value))
				{
					return;
				}

				_dialCusomterServiceCommand = value;

				RaisePropertyChanged(nameof(DialCusomterServiceCommand));
			}
		}
		void DialCustomerServiceHandler()
		{
			try
			{
				// Dashes are removed before dialing; for example, "1-2-3" becomes "123".
				PhoneDialer.Open(MobileApp.Instance.Settings.CSPhoneNumber.Replace("-", ""));
			}
			catch (FeatureNotSupportedException)
			{
				ShowAlert("Not Supported", "Phone calls are not supported on this device.", "OK");
			}
		}


		public StoreCreditRefundVerifyViewModel(ILifetimeScope scope) : base(scope)
		{
			Title = "Refund";
			DialCusomterServiceCommand = SetupCommand(DialCustomerServiceHandler, false);
			RefundStoreCreditCommand = SetupAsyncCommand(RefundStoreCreditHandler, commandCoordinatorScope: CommandCoordinatorScope.ViewModel);
		}


		public override void Prepare(Paramters parameter)
		{
			// Prepare only stores the credit and raises no change notifications, so display
			// bindings that were already read are not refreshed here.
			_storeCredit = parameter.StoreCredit;
		}


		/// <summary>
		/// Carries the store credit from the navigating caller into Prepare.
		/// </summary>
		public class Paramters
		{
			public StoreCredit StoreCredit { get; set; }
		}

	}
}
