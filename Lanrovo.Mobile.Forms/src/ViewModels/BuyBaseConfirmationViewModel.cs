/*
 * Shared state and display logic for a confirmation screen shown after a purchase or a refund. It
 * holds the email, confirmation number, QR image bytes and child view models for signed-out users,
 * MFA enrollment and the purchase confirmation itself. Most captions and flags derive from
 * IsPurchase, which is true unless a loaded ConfirmationViewModel reports a refund, so assigning
 * ConfirmationViewModel switches the wording between purchase and refund. Property setters raise
 * notifications for the properties that depend on them. Two commands are wired in the constructor:
 * adding the confirmation to a wallet through an IAppleWallet resolved from the scope, and opening
 * the contact page in an external browser.
 */
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using Lanrovo.Framework.Enums;
using Lanrovo.Mobile.Common.Interfaces;
using Lanrovo.Mobile.Forms.Resources.Strings;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.Services.Facebook;
using Lanrovo.Mobile.Forms.Views;
using Microsoft.AppCenter.Analytics;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Essentials;
using Xamarin.Forms;
namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class BuyBaseConfirmationViewModel : TalvabexViewModel
    {
        /// <summary>
        /// Service fields are protected, so only this class and its subclasses can use them.
        /// </summary>
        protected IQrCodeService _qrCodeService;
        protected IAppInfo _appInfo;
        protected IFacebook _facebook;
        protected IDataService _dataService;

        #region Constants

        /// <summary>
        /// Headers chosen by ConfirmationHeader according to IsPurchase.
        /// </summary>
        protected const string PurchaseHeader = "Thank you for your purchase";
        protected const string RefundHeader = "Your purchase has been refunded.";

        //some fallback descriptions
        protected const string PurchaseDescriptionFallback = "You have successfully purchased the following. Your tickets have been saved to your account.";
        /// <summary>
        /// Signed-out variant of the purchase fallback.
        /// </summary>
        protected const string PurchaseDescriptionSignedOutFallback = "You have successfully purchased the following. Sign in or create an account to save your purchase to your account.";
        /// <summary>
        /// Fallback text for a refund.
        /// </summary>
        protected const string RefundDescriptionFallback = "A refund has been issued for this purchase. A confirmation email has been sent to the email address used to make the purchase.";

        #endregion

        #region Fields

        protected string _emailId;
        /// <summary>
        /// Zero or negative values make CanAddToWallet false.
        /// </summary>
        protected long _confirmationId;

        protected byte[] _qrCodeImageBytes;

        /// <summary>
        /// Backing field for PurchaseCompletion.
        /// </summary>
        protected bool _purchaseCompletion;
        
        bool _showLoadErrorLayout;

        private SignedOutUserViewModel _signedOOutUserVM;
        private MFAEnableCardViewModel _mfaEnableCardViewModel;
        private PurchaseConfirmationViewModel _confirmationViewModel;

        #endregion

        #region Properties

        public string EmailId
        {
            get { return _emailId; }
            set
            {
                _emailId = value;
                RaisePropertyChanged(nameof(EmailId));
            }
        }

        public long ConfirmationId
        {
            get { return _confirmationId; }
            set
            {
                _confirmationId = value;
                // Raises ConfirmationIdCaption as well, because that caption is computed from the
                // same field.
                RaisePropertyChanged(nameof(ConfirmationId));
                RaisePropertyChanged(nameof(ConfirmationIdCaption));
            }
        }

        public string ConfirmationIdCaption
        {
            // Plain number text with no grouping; for example, 12345 becomes "12345".
            get { return string.Format("{0}", _confirmationId); }
        }

        public byte[] QrCodeImageBytes
        {
            get { return _qrCodeImageBytes; }
            set
            {
                _qrCodeImageBytes = value;
                RaisePropertyChanged(nameof(QrCodeImageBytes));
            }
        }

        public bool PurchaseCompletion
        {
            get { return _purchaseCompletion; }
            set
            {
                _purchaseCompletion = value;
                RaisePropertyChanged(nameof(PurchaseCompletion));
            }
        }

        public bool ShowLoadErrorLayout
        {
            get => _showLoadErrorLayout;
            set
            {
                _showLoadErrorLayout = value;
                RaisePropertyChanged(nameof(ShowLoadErrorLayout));

                // Also raises ShowConfirmationLayout, its negation, so the error layout and the
                // confirmation layout switch in one step.
                RaisePropertyChanged(nameof(ShowConfirmationLayout));
            }
        }

        public bool ShowConfirmationLayout => !ShowLoadErrorLayout;

        /// <summary>
        /// Read live from the shared Account instance rather than stored on this view model.
        /// </summary>
        public bool IsSignedIn => Account.Instance.IsLoggedIn;

        /// <summary>
        /// The sign-in prompt applies only to purchases from a signed-out user and never to
        /// refunds.
        /// </summary>
        public bool ShowSignInLayout => IsPurchase && !IsSignedIn;

        public SignedOutUserViewModel SignedOutUserViewModel
        {
            get { return _signedOOutUserVM; }
            protected set
            {
                _signedOOutUserVM = value;
                RaisePropertyChanged(nameof(SignedOutUserViewModel));
            }
        }

        public MFAEnableCardViewModel MFAEnableCardViewModel
        {
            get => _mfaEnableCardViewModel;
            // Uses SetProperty, unlike the neighbouring setters, which assign the field and then
            // call RaisePropertyChanged.
            set => SetProperty(ref _mfaEnableCardViewModel, value);
        }

        public PurchaseConfirmationViewModel ConfirmationViewModel
        {
            get => _confirmationViewModel;
            protected set
            {
                _confirmationViewModel = value;
                RaisePropertyChanged(nameof(ConfirmationViewModel));
            }
        }

        /// <summary>
        /// A null ConfirmationViewModel counts as a purchase, so before anything loads the screen
        /// shows purchase wording.
        /// </summary>
        public bool IsPurchase => ConfirmationViewModel == null || !ConfirmationViewModel.IsRefund;

        /// <summary>
        /// All three must hold: a purchase, a non-blank email and a positive confirmation number.
        /// For example, a refund with email and ID 42 gives false.
        /// </summary>
        public bool CanAddToWallet => IsPurchase && !string.IsNullOrWhiteSpace(EmailId) && ConfirmationId > 0;

        public string ConfirmationHeader => IsPurchase ? PurchaseHeader : RefundHeader;

        /// <summary>
        /// Same purchase/refund switch as ConfirmationHeader, applied to the QR panel caption.
        /// </summary>
        public string QRCodePanelHeader => IsPurchase ? "Confirmation Number" : "Refund Number";

        public string PurchaseLoadErrorHeader => PurchaseHeader;

        public string PurchaseLoadErrorDescription => "Your purchase completed successfully, but the confirmation details failed to load. You can try to reload your confirmation details, or view later in your tickets or purchase history.";


        public string TransactionTitleString => IsPurchase ? "Purchase Date" : "Refund Date";

        /// <summary>
        /// The null-conditional chain returns null when ConfirmationViewModel or its
        /// PurchaseConfirmation is missing.
        /// </summary>
        public string PurchaseDateOnlyString => ConfirmationViewModel?.PurchaseConfirmation?.TransactionDate.ToString(mobile_forms.transaction_and_membership__purchase_date_format_dayleading);

        public string FullRefundDateOnlyString => ConfirmationViewModel?.PurchaseConfirmation?.RefundDate.ToString(mobile_forms.transaction_and_membership__refund_date_format_dayleading);        

        /// <summary>
        /// If the confirmation is not loaded, the date part is null and the concatenation yields
        /// only the prefix.
        /// </summary>
        public string PurchaseDateString => mobile_forms.transaction_and_membership__purchase_date_prefix + ConfirmationViewModel?.PurchaseConfirmation?.TransactionDate.ToString(mobile_forms.transaction_and_membership__purchase_date_format);

        /// <summary>
        /// Same null behaviour as PurchaseDateString, using the refund prefix and format.
        /// </summary>
        public string RefundDateString => mobile_forms.transaction_and_membership__refund_date_prefix + ConfirmationViewModel?.PurchaseConfirmation?.RefundDate.ToString(mobile_forms.transaction_and_membership__refund_date_format);
     
        /// <summary>
        /// Formatted with the resource format string; null until a confirmation is loaded.
        /// </summary>
        public string PurchaseAmountString => ConfirmationViewModel?.PurchaseConfirmation?.Amount.ToString(mobile_forms.transaction_and_membership__purchase_amount_format);
        
        public string LanrovoCashRefundShortMessage => "Your refund has been credited as Lanrovo Cash in your account.";
       
        public bool ShowLanrovoCashShortMessage
        {
            get
            {
                var shouldShowLanrovoCash = false;
                // True only for a loaded refund with at least one payment whose type contains
                // "Lanrovo Cash". String.Contains here is an ordinal, case-sensitive match.
                if (ConfirmationViewModel?.PurchaseConfirmation != null && !IsPurchase && ConfirmationViewModel.PurchaseConfirmation.Payments.Any(str => str.PaymentType.Contains("Lanrovo Cash")))
                    shouldShowLanrovoCash = true;
                return shouldShowLanrovoCash;
            }
        }

        #endregion

        /// <summary>
        /// Commands are created after the services are stored, and the handlers read those services
        /// when they run.
        /// </summary>
        public BuyBaseConfirmationViewModel(
          ILifetimeScope scope,
          IQrCodeService qrCodeService,
          IFacebook facebook,
          IAppInfo appInfo,
          IDataService dataService) : base(scope)
        {
            _qrCodeService = qrCodeService;
            _facebook = facebook;
            _appInfo = appInfo;
            _dataService = dataService;

            AddToWalletCommand = SetupAsyncCommand(AddToWalletHandler);
            GuestServicesCommand = SetupAsyncCommand(LaunchGuestServicesHandler);
        }
        public ICommand GuestServicesCommand { get; protected set; }

        /// <summary>
        /// Builds the contact URL from the base web URL plus app version, platform and OS version
        /// query values, then opens it in the external browser.
        /// </summary>
        private async Task LaunchGuestServicesHandler()
        {
            var browserUrl = MobileApp.Instance.BaseWebUrl + "/contact-us" + "?appVersion=" + _appInfo.AppVersion + "&platform=" + _appInfo.Platform.ToString() + "&osVersion=" + _appInfo.OsVersion;
            // If the launcher reports it cannot open the URL, the handler returns without any
            // message.
            if (await Xamarin.Essentials.Launcher.CanOpenAsync(browserUrl))
            {
                await Xamarin.Essentials.Browser.OpenAsync(browserUrl, BrowserLaunchMode.External);
            }
        }
      
        #region Command Methods

        public ICommand AddToWalletCommand { get; set; }

        private async Task AddToWalletHandler()
        {
            try
            {
                // TryResolve leaves appleWallet null when no IAppleWallet is registered, and the
                // handler then does nothing.
                Scope.TryResolve<IAppleWallet>(out var appleWallet);
                if (appleWallet != null)
                {

                    // Passes the confirmation number, the email and this view model to the wallet
                    // service.
                    await appleWallet.AddToPassbook(ConfirmationId, EmailId, this);
                }
            }
            catch (Exception e)
            {
                // Any exception, from resolving or from adding the pass, becomes a user alert with
                // this message instead of propagating.
                HandleException(e, "Error Attempting to add ticket to wallet.", false, HandleExceptionType.ShowAlert);
            }
        }

        #endregion
    }
}
