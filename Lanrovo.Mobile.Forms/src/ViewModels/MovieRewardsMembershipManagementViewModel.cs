/*
 * Backs the rewards membership view in two roles: as a panel inside the subscriptions screen or as
 * a standalone page. The panel shares the screen's view model and try-again command, while the
 * page is built from the scope alone. The page loads through LoadPage, which refreshes the shared
 * subscription data and rebuilds the failed-payment panel. LoadPage then fetches card and billing
 * details through LoadCCData when the account is active or paused. Both roles listen for payment
 * updates through MessagingCenter, and the page also reloads on messenger messages registered in
 * Initialize. Stop removes both kinds of subscription and stops the child view models.
 */
using Autofac;
using CommunityToolkit.Mvvm.Messaging;
using Lanrovo.Framework.Enums.Customer;
using Lanrovo.Framework.Enums.Subscriptions;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.Messages;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiClients.Extensions;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.ViewModels
{
	/// <summary>
	/// Panel for managing the rewards membership. Most visibility flags are computed from
	/// Account.Instance and SubscriptionsMainVM, so they only refresh when a change notification is
	/// raised for them, as RaiseAllPropertiesChanged does after a load. Navigated to, it is the
	/// Manage Membership page (MembershipManagementPage), which loads and refreshes itself.
	/// </summary>
	public class MovieRewardsMembershipManagementViewModel : SubscriptionsBaseViewModel, ICloseOnSignOut
	{
		/// <summary>
		/// Set only by the scope-only constructor. Initialize checks it to decide whether to
		/// register for messages and load the page.
		/// </summary>
		private readonly bool _isPage;

		private bool _isExpanded;
		public bool IsExpanded
		{
			get => _isExpanded;
			set
			{
				if(_isExpanded == value)
				{
					return;
				}

				_isExpanded = value;
				RaisePropertyChanged(nameof(IsExpanded));
			}
		}

		/// <summary>
		/// Each read builds a new Command. The string parameter picks the destination in
		/// NavigateToViewAsync.
		/// </summary>
		public ICommand NavigateToViewCommand =>
			new Command<string>(async param => await NavigateToViewAsync(param));

		public SubscriptionsMainViewModel SubscriptionsMainVM { get; }

		private Web.Umbraco.Mobile.ApiModels.ManageMembershipInfo _manageMembershipInfo;
		public Web.Umbraco.Mobile.ApiModels.ManageMembershipInfo ManageMembershipInfo
		{
			get => _manageMembershipInfo;
			private set
			{
				if(Equals(_manageMembershipInfo, value))
				{
					return;
				}

				SetProperty(ref _manageMembershipInfo, value);

				// NextBillingAmountFormatted is computed from this value, so it gets its own
				// change notice.
				RaisePropertyChanged(nameof(NextBillingAmountFormatted));
			}
		}

		private string _paymentType;
		public string PaymentType
		{
			get => _paymentType;
			set
			{
				if(string.Equals(_paymentType, value, StringComparison.Ordinal))
				{
					return;
				}

				SetProperty(ref _paymentType, value);
			}
		}

		/// <summary>
		/// Shows "--" when no info is loaded, for example after OnEditPaymentComplete clears it.
		/// Otherwise it shows the amount in the current culture's currency format, such as $9.99
		/// under en-US.
		/// </summary>
		public string NextBillingAmountFormatted => ManageMembershipInfo?.NextBillingAmount.ToString("C") ?? "--";

		public bool ShowLimitedInfo => !ShowFullMembershipInfo;

		/// <summary>
		/// True for active or paused accounts, and LoadPage fetches card details only in that case.
		/// These flags read Account.Instance on each get, so they change on screen only when a
		/// notice is raised.
		/// </summary>
		public bool ShowFullMembershipInfo =>
			Account.Instance.CustomerAcctStatus.IsActive ||
			Account.Instance.CustomerAcctStatus.IsPaused;

		/// <summary>
		/// False only when the status is InPauseWithRGCPromise and the shared view model is in
		/// unpause phase 1.
		/// </summary>
		public bool ShowPaymentInfo => Account.Instance.CustomerAcctStatus.AccountStatus != AccountStatus.InPauseWithRGCPromise ||
			SubscriptionsMainVM.UnPausePhase != 1;

		public bool ShowReactivateButton => Account.Instance.CustomerAcctStatus.CanReactivate;

		public bool ShowUpgradeButton =>
			Account.Instance.CustomerAcctStatus.CanUpgrade &&
			Account.Instance.CustomerAcctStatus.Program == Program.Base;

		private string _discountDescription;
		public string DiscountDescription
		{
			get => _discountDescription;
			private set
			{
				if (string.Equals(_discountDescription, value, StringComparison.Ordinal))
				{
					return;
				}

				SetProperty(ref _discountDescription, value);
				RaisePropertyChanged(nameof(IsPromoCode));	// Used to control visibility of promo data items
			}
		}

		private DateTime _discountPeriodStartDate;
		public DateTime DiscountPeriodStartDate
		{
			get => _discountPeriodStartDate;
			private set
			{
				if (DateTime.Equals(_discountPeriodStartDate, value))
				{
					return;
				}

				SetProperty(ref _discountPeriodStartDate, value);
				RaisePropertyChanged(nameof(DiscountPeriodRangeText));
			}
		}

		private DateTime _discountPeriodEndDate;
		public DateTime DiscountPeriodEndDate
		{
			get => _discountPeriodEndDate;
			private set
			{
				if (DateTime.Equals(_discountPeriodEndDate, value))
				{
					return;
				}

				SetProperty(ref _discountPeriodEndDate, value);
				RaisePropertyChanged(nameof(DiscountPeriodRangeText));
			}
		}

		public string DiscountPeriodRangeText
		{
			get
			{
				// Both dates must be later than DateTime.MinValue, the value of an unset date; if
				// either is unset, the range text is blank.
				if((DiscountPeriodStartDate > DateTime.MinValue) && (DiscountPeriodEndDate > DateTime.MinValue))
				{
					return $"{DiscountPeriodStartDate.FormatDate()} - {DiscountPeriodEndDate.FormatDate()}";
				}
				else
				{
					return string.Empty;
				}
			}
		}

		public bool IsPromoCode => !string.IsNullOrWhiteSpace(DiscountDescription);

		public bool ShowCustomerProgramName => Account.Instance.CustomerAcctStatus.Program == Program.Gold;

        public bool ShowCourtesyActivePanel => SubscriptionsMainVM.IsCourtesyActive && SubscriptionsMainVM.UnPausePhase == 1;

        public bool ShowDelayBilling => SubscriptionsMainVM.CanDelayBilling;

        public ForcedPauseViewModel ForcedPauseViewModel { get; }

		/// <summary>
		/// The page's failed-payment panel, while the last payment failed.
		/// </summary>
		public FailedSubscriptionPaymentViewModel FailedPaymentViewModel { get; private set; }

		/// <summary>
		/// LoadPage creates FailedPaymentViewModel only while Account.Instance reports an invalid
		/// payment, so this flag follows that.
		/// </summary>
		public bool ShowInvalidPayment => FailedPaymentViewModel != null;

		/// <summary>
		/// Panel constructor. ShowTryAgain is copied from the shared view model once here and is
		/// not kept in step with it afterwards.
		/// </summary>
		public MovieRewardsMembershipManagementViewModel(ILifetimeScope scope, SubscriptionsMainViewModel subscriptionsMainViewModel, ICommand tryAgainCommand) : base(scope)
		{
			IsExpanded = false;
			SubscriptionsMainVM = subscriptionsMainViewModel;
			//Show if service call had errors to force a reload.
			ShowTryAgain = SubscriptionsMainVM.ShowTryAgain;

			ForcedPauseViewModel = new ForcedPauseViewModel(scope, SubscriptionsMainVM, true, false);

			TryAgainHelpText = "Some account information failed to download";
			TryAgainCommand = tryAgainCommand;

            // Subscribed in both roles; Stop removes this subscription.
            MessagingCenter.Subscribe<object>(this, "SubscriptionPaymentUpdatedMessage", OnEditPaymentComplete);
        }

		/// <summary>
		/// The Manage Membership page: the shared membership view model and a try-again of its own.
		/// </summary>
		public MovieRewardsMembershipManagementViewModel(ILifetimeScope scope) : this(scope, scope.Resolve<SubscriptionsMainViewModel>(), null)
		{
			// Runs after the chained constructor has set a null try-again command, and replaces it
			// with one that reloads the page.
			_isPage = true;
			Title = "Manage Membership";
			TryAgainCommand = SetupAsyncCommand(LoadPage, false, true, CommandCoordinatorScope.ViewModel);
		}

        /// <summary>
        /// Handles the payment-updated message. When expanded it reloads the card details.
        /// Otherwise it clears the info, so the billing amount shows "--" until the next load.
        /// </summary>
        private async void OnEditPaymentComplete(object obj)
        {
            //Update payment if editor was open.
            if (IsExpanded)
            {
                await LoadCCData();
            }
            //When the payment info is refreshed, the changes are made server side, regardless of whether or not the card info is left displayed.
            else
            {
                ManageMembershipInfo = null;
            }
        }

		/// <summary>
		/// Resets the view to collapsed and marks it initialized. Only the page role registers for
		/// messages and loads here; the panel role loads nothing in this method.
		/// </summary>
		public override async Task Initialize()
		{
			await base.Initialize();

			IsExpanded = false;
			IsInitialized = true;

			if (_isPage)
			{
				// Membership changes and payment edits are sent through the messenger.
				WeakReferenceMessenger.Default.Register<SubscriptionMembershipChangedMessage>(this, async (r, m) => await RefreshPage(!m.IsStatusRefreshHandled));
				// A cancel or a payment update always refreshes the account status before
				// reloading. A membership change does so only when its sender has not already
				// handled the refresh.
				WeakReferenceMessenger.Default.Register<SubscriptionCanceledMessage>(this, async (r, m) => await RefreshPage(true));
				WeakReferenceMessenger.Default.Register<SubscriptionPaymentUpdatedMessage>(this, async (r, m) => await RefreshPage(true));
				await LoadPage();
			}
		}

		/// <summary>
		/// The page loads the membership afresh and always shows the details the panel keeps
		/// behind its expander.
		/// </summary>
		private async Task LoadPage()
		{
			// Hidden while the data reloads, then copied from the shared view model after GetData,
			// so a failed fetch shows the retry.
			ShowTryAgain = false;
			await SubscriptionsMainVM.GetData();
			ShowTryAgain = SubscriptionsMainVM.ShowTryAgain;
			// The page is always expanded, so a payment-updated message reloads the card details
			// through OnEditPaymentComplete instead of clearing them.
			IsExpanded = true;
			// The previous failed-payment panel is stopped on each load before it is replaced or
			// dropped.
			FailedPaymentViewModel?.Stop();
			FailedPaymentViewModel = Account.Instance.HasInvalidPayment ? new FailedSubscriptionPaymentViewModel(Scope) : null;
			// Accounts that are neither active nor paused skip the card fetch. Without
			// LoadCCData's finally block to raise notices, they have to be raised here.
			if (ShowFullMembershipInfo)
			{
				await LoadCCData();
			}
			else
			{
				IsInitialized = true;
				RaiseAllPropertiesChanged();
			}
			// Courtesy data loads only while a courtesy period is active and the unpause phase is
			// 1.
			if (ShowCourtesyActivePanel)
			{
				ForcedPauseViewModel?.LoadData();
			}
		}

		/// <summary>
		/// Logs exceptions and does not rethrow them, so a failed status refresh or load does not
		/// escape the message handler.
		/// </summary>
		private async Task RefreshPage(bool refreshStatus)
		{
			try
			{
				if (refreshStatus)
				{
					// The status is refreshed before LoadPage so that the flags computed from
					// Account.Instance read current data.
					await Account.Instance.RefreshSubscriptionStatus();
				}
				await LoadPage();
			}
			catch (Exception ex)
			{
				MobileApp.Instance.LogException(ex);
			}
		}

		public override void Stop()
		{
			WeakReferenceMessenger.Default.UnregisterAll(this);
			FailedPaymentViewModel?.Stop();
			MessagingCenter.Unsubscribe<object>(this, "SubscriptionPaymentUpdatedMessage");

			ForcedPauseViewModel?.Stop();
			
			base.Stop();
		}

		private async Task NavigateToViewAsync(string parameter)
		{
			// Matched without regard to case; unknown names do nothing.
			switch(parameter.ToLower())
			{
				case "rewardshistory":
					await Navigate<MovieRewardsHistoryViewModel, MovieRewardsHistoryViewModel.MovieRewardsHistoryViewModelParameters>(new MovieRewardsHistoryViewModel.MovieRewardsHistoryViewModelParameters(DefaultPanel.Points), true);
					break;

				case "editprofile":

					// The profile editor opens only after the user passes the verification prompt;
					// otherwise the view stays where it is.
					if(await ValidatedUser($"Verify using {Account.Instance.AuthType}", $"Verify your {Account.Instance.AuthTypeScanCaption} to update your profile."))
					{
						await Navigate<UpdateProfileViewModel>(true);
						break;
					}
					else
					{
						break;
					}
				default:
					break;
			}
		}

		/// <summary>
		/// Fetches the membership info for the signed-in customer. IsInitialized stays false when
		/// the response has no data. Any exception turns on the retry and is logged.
		/// </summary>
		public async Task LoadCCData()
		{
			try
			{
                IsInitialized = false;
                IsBusy = true;
                //Remove any exceptions that may have happened on a previous attempt to load the panel.
                ServiceCallException = null;

				// Caching is off, so each call fetches fresh details from the server.
				var client = new SubscriptionsClient
				{
					UseCaching = false
				};

                IsBusy = true;
				var response = await client.GetManageMembershipInfo(Account.Instance.Customer.Id);

				if(response?.Data != null)
				{
					ManageMembershipInfo = response.Data;
					// This changes response.Data, the same object just stored, and raises no
					// notice of its own; the finally block's RaiseAllPropertiesChanged covers it.
					// Example: "1234" becomes "************1234", and a null number stays null.
					ManageMembershipInfo.BillingPaymentNumber = response.Data.BillingPaymentNumber?.PadLeft(16, '*');

					DiscountDescription = response.Data.DiscountDescription;
					DiscountPeriodStartDate = response.Data.DiscountPeriodStartDate;
					DiscountPeriodEndDate = response.Data.DiscountPeriodEndDate;

                    IsInitialized = true;
				}
			}
			catch(Exception ex)
			{
				ShowTryAgain = true;
				MobileApp.Instance.LogException(ex);
			}
			finally
			{
				IsBusy = false;
				//Needed for handling exceptions so that Load is rendered.
				RaiseAllPropertiesChanged();
			}
		}
	}
}
